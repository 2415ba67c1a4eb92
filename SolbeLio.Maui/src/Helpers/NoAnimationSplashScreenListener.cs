/*
 * Removes the system splash screen view at once, without an exit animation.
 */
using Android.Window;

namespace SolbeLio.Maui.Helpers;

public class NoAnimationSplashScreenListener : Java.Lang.Object, ISplashScreenOnExitAnimationListener
{
    public void OnSplashScreenExit(SplashScreenView view)
    {
        view.Remove();
    }
}
