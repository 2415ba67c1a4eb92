/*
 * Declares the bindable properties of a menu-flow product grid tile so its product, commands and
 * add-more flags can be set through XAML bindings. Every property binds two-way, and the product
 * and can-add-more properties send their changes to handler methods on the tile.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.Xamarin.Forms.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
	public partial class MenuFlowProductGridTile : ContentView
	{
		public static readonly BindableProperty HasAddMoreButtonProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, bool>(nameof(HasAddMoreButton), false, BindingMode.TwoWay);

		/// <summary>
		/// Commands default to null, so a tile with no bound command has nothing to run.
		/// </summary>
		public static readonly BindableProperty AddMoreCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, ICommand>(nameof(AddMoreCommand), null, BindingMode.TwoWay);

		public static readonly BindableProperty RemoveButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, ICommand>(nameof(RemoveButtonCommand), null, BindingMode.TwoWay);

		/// <summary>
		/// The change callback takes the tile from the tuple's first item and hands the tuple's
		/// third item to OnProductChanged.
		/// </summary>
		public static readonly BindableProperty ProductProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, SolbeLioMenuFlowProduct>(nameof(Product), null, BindingMode.TwoWay,
														 propertyChanged: tuple => tuple.Item1.OnProductChanged(tuple.Item3));

		public static readonly BindableProperty TappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, ICommand>(nameof(TappedCommand), null, BindingMode.TwoWay);

		/// <summary>
		/// Changes follow the same routing as Product, reaching OnCanAddMoreChanged with the
		/// tuple's third item. The default is false.
		/// </summary>
		public static readonly BindableProperty CanAddMoreProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, bool>(nameof(CanAddMore), false, BindingMode.TwoWay, propertyChanged: tuple => tuple.Item1.OnCanAddMoreChanged(tuple.Item3));

	}
}
