/*
 * Pairs a shared tab item with its native menu item and its icon drawables. Only NativeTab can
 * change after construction. The native item and the selected icon default to null.
 */
namespace SolbeLio.Xamarin.Droid.Models
{
	using Android.Graphics.Drawables;
	using AndroidX.AppCompat.View.Menu;
	using SolbeLio.Xamarin.Forms.CoreModule.Components.ShellTabBar.Abstract;

	public class ShellTabBarItemModel
	{
		public MenuItemImpl NativeTab { get; set; }

		public ISolbeLioShellTabItem FormsTab { get; }

		public Drawable Icon { get; }

		public Drawable SelectedIcon { get; }

		public ShellTabBarItemModel(ISolbeLioShellTabItem formsTab, Drawable icon, MenuItemImpl nativeTab = null, Drawable selectedIcon = null)
		{
			FormsTab = formsTab;
			NativeTab = nativeTab;
			Icon = icon;
			SelectedIcon = selectedIcon;
		}
	}
}
