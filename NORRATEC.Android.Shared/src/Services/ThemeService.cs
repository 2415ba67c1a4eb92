/*
 * Switches the current activity's system bar appearance between a dark and a light variant and
 * sets the status bar color. With no color given, the dark variant uses black and the light
 * variant uses white. Both methods post their work to the main thread through a dispatcher
 * resolved at construction, so the window is changed there whatever thread calls them.
 */
using Android.Views;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using NORRATEC.Extensions;

namespace NORRATEC.Android.Shared.Services
{
    public class ThemeService : NORRATEC.Mvvm.Interfaces.Xamarin.IThemeService
    {
        private readonly NORRATEC.Extensions.Interfaces.INorratecDispatcher _norratecDispatcher;

        public ThemeService()
        {
            _norratecDispatcher = NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<NORRATEC.Extensions.Interfaces.INorratecDispatcher>();
        }

        /// <summary>
        /// statusBarColor is captured by the posted action, so the color passed at call time is
        /// used when the action runs.
        /// </summary>
        public void SetDarkStatusBarTheme(Xamarin.Forms.Color? statusBarColor = default)
        {
            _norratecDispatcher.BeginInvokeOnMainThread(() =>
                                                       {
                                                           // Assigning replaces every visibility flag, so this
                                                           // leaves only the light navigation bar flag set and
                                                           // clears any light status bar flag set by
                                                           // SetLightStatusBarTheme.
                                                           CrossCurrentActivity.Current.Activity.Window.DecorView.SystemUiVisibility =
                                                               (StatusBarVisibility) SystemUiFlags.LightNavigationBar;

                                                           CrossCurrentActivity.Current.Activity
                                                                               .Window.SetStatusBarColor(statusBarColor.HasValue
                                                                                   ? statusBarColor.GetValueOrDefault()
                                                                                       .ToAndroid()
                                                                                   : Xamarin.Forms.Color.Black.ToAndroid());
                                                       });
        }

        public void SetLightStatusBarTheme(Xamarin.Forms.Color? statusBarColor = default)
        {
            _norratecDispatcher.BeginInvokeOnMainThread(() =>
                                                       {
                                                            // After this assignment only the light status bar
                                                            // flag remains, which makes the system draw dark
                                                            // status bar icons; other visibility flags,
                                                            // including the light navigation bar flag, are
                                                            // cleared.
                                                            CrossCurrentActivity.Current.Activity.Window.DecorView.SystemUiVisibility =
                                                               (StatusBarVisibility) SystemUiFlags.LightStatusBar;

                                                           CrossCurrentActivity.Current.Activity
                                                                               .Window.SetStatusBarColor(statusBarColor.HasValue
                                                                                   ? statusBarColor.GetValueOrDefault()
                                                                                       .ToAndroid()
                                                                                   : Xamarin.Forms.Color.White.ToAndroid());
                                                       });

            
        }
    }
}
