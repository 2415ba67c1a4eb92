/*
 * Wraps Android platform calls behind IDeviceSpecificService. Each public method forwards to a
 * private platform routine that reads resources of the current activity, queries system services
 * or starts intents. Safe area insets combine the navigation bar height from Android resources
 * with the status bar height from the injected status bar service.
 */
using Android.Content;
using Android.Content.PM;
using Android.Webkit;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces;
using Microsoft.Maui.ApplicationModel;
using System.Threading.Tasks;
using AndroidApp = Android.App.Application;
using AndroidX.Core.App;
using NORRATEC.Interfaces.Services;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using NORRATEC.Services.Subjects;
using Microsoft.Maui.Devices;

namespace NORRATEC.Services.Maui
{
    public class DeviceSpecificService : IDeviceSpecificService
    {
        private readonly IStatusBarService _statusBarService;

        public double GetTabBarHeight()
        {
            return PlatformGetTabBarHeight();
        }

        public Task<bool> NotificationsEnabledAsync()
        {
            return PlatformNotificationsEnabledAsync();
        }

        public void ClearWebViewCache()
        {
            PlatformClearWebViewCache();
        }

        public void MinimizeApp()
        {
            PlatformMinimizeApp();
        }

        public NorratecThickness GetSafeAreaInsets()
        {
            return PlatformGetSafeAreaInsets();
        }

        public void ShowSystemSettingsUI()
        {
            PlatformShowSystemSettingsUI();
        }

        public DeviceSpecificService(IStatusBarService statusBarService)
        {
            _statusBarService = statusBarService;
        }

        /// <summary>
        /// Builds insets with zero left and right, top from the status bar service, and bottom from
        /// the navigation bar dimension converted from pixels to device-independent units. For
        /// example, 126 px at density 3.0 gives a bottom of 42. With no current activity or no such
        /// resource, the bottom stays 0.
        /// </summary>
        private NorratecThickness PlatformGetSafeAreaInsets()
        {
            double bottom = 0;


            int resourceId = Platform.CurrentActivity?.Resources?.GetIdentifier("navigation_bar_height", "dimen", "android") ?? 0;
            if (resourceId > 0)
            {
                int pixelSize = Platform.CurrentActivity?.Resources?.GetDimensionPixelSize(resourceId) ?? 0;
                bottom = pixelSize / DeviceDisplay.MainDisplayInfo.Density;
            }

            double top = _statusBarService.GetHeight();

            return new NorratecThickness(0, top, 0, bottom);
        }

        private Task<bool> PlatformNotificationsEnabledAsync()
        {
            try
            {
                // Any exception while querying reports notifications as disabled.
                return Task.FromResult(NotificationManagerCompat.From(Microsoft.Maui.ApplicationModel.Platform.AppContext).AreNotificationsEnabled());
            }
            catch
            {
                return Task.FromResult(false);
            }
        }
        private void PlatformClearWebViewCache()
        {
            WebStorage.Instance?.DeleteAllData();
        }

        private void PlatformMinimizeApp()
        {
            Platform.CurrentActivity?.MoveTaskToBack(true);
        }

        /// <summary>
        /// The first value is the resource identifier, not a height. The result is the raw pixel
        /// size of that dimension, or 0 when there is no current activity or the identifier is not
        /// found.
        /// </summary>
        private double PlatformGetTabBarHeight()
        {
            int heightInPixels = Platform.CurrentActivity?.Resources?.GetIdentifier("design_bottom_navigation_height", "dimen", "android") ?? 0;
            return heightInPixels > 0
                ? Platform.CurrentActivity?.Resources?.GetDimensionPixelSize(heightInPixels) ?? 0
                : 0;
        }

        private static void PlatformShowSystemSettingsUI()
        {
            // Note: We avoid using the package name or AppSettings to avoid AV 
            var context = AndroidApp.Context;
            using (var intent = new Intent(Android.Provider.Settings.ActionSettings))
            {
                intent.AddCategory(Intent.CategoryDefault);
                // NewTask is needed because the intent starts from the application context rather
                // than an activity; NoHistory and ExcludeFromRecents keep the settings screen out
                // of the back stack and the recents list.
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NoHistory | ActivityFlags.ExcludeFromRecents);
                context.StartActivity(intent);
            }
        }

    }
}
