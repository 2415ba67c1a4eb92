namespace SolbeLio.Xamarin.Droid.Renderers
{
	using System.Linq;
	using Android.Content;
	using global::Xamarin.Forms;
	using global::Xamarin.Forms.Platform.Android;
	using SolbeLio.Xamarin.Forms.CoreModule;
	using SolbeLio.Xamarin.Forms.CoreModule.Components.ShellTabBar;
    using SolbeLio.Xamarin.Droid.Helpers;

    public class SolbeLioShellRenderer: ShellRenderer
    {
        public SolbeLioShellRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Uses the custom tab bar only for a SolbeLioShell item with at least one
        /// SolbeLioShellTab; anything else keeps the stock renderer.
        /// </summary>
        protected override IShellItemRenderer CreateShellItemRenderer(ShellItem item)
        {
            if (Element is not SolbeLioShell solbeLioShell ||
                !item.Items.OfType<SolbeLioShellTab>().Any())
            {
                return new ShellItemRenderer(this);
            }

            return new NorratecShellTabBarRenderer(this, solbeLioShell.NotificationToasterView);
        }

		/// <summary>
		/// Turns off the default bottom navigation styling so it does not override the custom bar.
		/// </summary>
		protected override IShellBottomNavViewAppearanceTracker CreateBottomNavViewAppearanceTracker(ShellItem shellItem) =>
        	new DoNothingBottomNavViewAppearanceTracker();
    }
}
