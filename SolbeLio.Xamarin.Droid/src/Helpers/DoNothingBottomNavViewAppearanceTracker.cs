/*
 * A bottom navigation appearance tracker whose methods do nothing, so shell appearance settings
 * never restyle the bottom navigation view.
 */
namespace SolbeLio.Xamarin.Droid.Helpers
{
    using Google.Android.Material.BottomNavigation;
    using global::Xamarin.Forms.Platform.Android;

    public sealed class DoNothingBottomNavViewAppearanceTracker : IShellBottomNavViewAppearanceTracker
    {
	    public void ResetAppearance(BottomNavigationView bottomView) { }

	    public void SetAppearance(BottomNavigationView bottomView, global::Xamarin.Forms.IShellAppearanceElement appearance) { }

	    public void Dispose() { }
    }
}
