/*
 * Reports the status bar height, and shows or hides the status bar on the current activity through
 * its window's fullscreen flag.
 */
using System.Drawing;
using Android.Views;
using NORRATEC.Mvvm.Interfaces.Enums;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    public class StatusBarService : NORRATEC.Mvvm.Interfaces.IStatusBarService
    {
        public double GetHeight()
        {
            var result = -1d;

            var resourceId = CrossCurrentActivity.Current.Activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                // The system pixel size is divided by screen density to give device-independent
                // units; for example, 72 pixels at density 3 gives 24, and -1 is returned when the
                // resource is not found.
                result =  CrossCurrentActivity.Current.Activity.Resources.GetDimensionPixelSize(resourceId) / DeviceDisplay.MainDisplayInfo.Density;
            }
            
            return result;
        }

        public void ShowStatusBar()
        {
            CrossCurrentActivity.Current.Activity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
        }

        public void HideStatusBar()
        {
            CrossCurrentActivity.Current.Activity.Window.AddFlags(WindowManagerFlags.Fullscreen);
        }

        public void SetStatusBarContentColorStyle(ColorStyle contentColorStyle, Color? statusBarColor = null)
        {

        }
    }
}
