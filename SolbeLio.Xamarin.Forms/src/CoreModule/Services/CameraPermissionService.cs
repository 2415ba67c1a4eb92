/*
 * Checks camera permission through Xamarin.Essentials and requests it when needed, passing the
 * work to the injected AsyncHelper's ExecuteDeferredTaskOnMainThreadAsync. The private static
 * routine reads the current status and returns at once when it is granted. A denial on iOS only
 * offers the app settings page. Otherwise the routine may show an Android rationale alert before
 * asking the system for the permission. All alerts are shown on the current application main page.
 */
using System.Threading.Tasks;
using NORRATEC.Extensions.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using static SolbeLio.CoreModule.Resources.TextResources;

namespace SolbeLio.Xamarin.Forms.CoreModule.Services
{
    /// <summary>
    /// Service checking permission to use camera in app.
    /// </summary>
    public sealed class CameraPermissionService : ICameraPermissionService
    {
        /// <summary>
        /// Used only to dispatch the permission routine, which is static and holds no state of its
        /// own.
        /// </summary>
        private readonly AsyncHelper _asyncHelper;

        /// <summary>
        /// Camera permission service constructor.
        /// </summary>
        /// <param name="asyncHelper">Application <see cref="AsyncHelper"/>.</param>
        public CameraPermissionService(AsyncHelper asyncHelper)
        {
            _asyncHelper = asyncHelper;
        }

        /// <summary>
        /// Check camera permission and request if not granted.
        /// </summary>
        /// <returns>True if camera permission granted.</returns>
        public async Task<bool> CheckAndRequestCameraPermissionAsync()
        {
            // The routine's alerts and system prompt touch the UI, so the whole check runs through
            // the helper, and its boolean result is passed back to the caller.
            return await _asyncHelper.ExecuteDeferredTaskOnMainThreadAsync(InternalCheckAndRequestCameraPermissionAsync);
        }

        private static async Task<bool> InternalCheckAndRequestCameraPermissionAsync()
        {
            var permissionStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
            // Granted returns true at once, while Unknown, Disabled, Restricted and other statuses
            // that are not Denied fall through to the rationale and request steps below.
            if (permissionStatus != PermissionStatus.Denied)
            {
                if (permissionStatus == PermissionStatus.Granted)
                {
                    return true;
                }
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // On iOS a denied permission cannot be prompted for again, so the user is only
                // offered the settings page, and the call returns false whichever button they
                // press.
                await OnIosPermissionDeniedAsync();
                return false;
            }

            // Reached for any status that is not granted, and for Denied on platforms other than
            // iOS. If the user declines the rationale alert, the flow ends with false and the
            // system is never asked.
            if (Permissions.ShouldShowRationale<Permissions.Camera>())
            {
                var rationalePromptResult = await AndroidRationalePromptAsync();
                if (!rationalePromptResult)
                    return false;
            }

            var locationWhenInUsePermissionStatus = await Permissions.RequestAsync<Permissions.Camera>();
            // Only Granted counts as success; any other outcome of the system request returns
            // false.
            return locationWhenInUsePermissionStatus == PermissionStatus.Granted;
        }

        private static async Task OnIosPermissionDeniedAsync()
        {
            // DisplayAlert returns true for the accept button, which opens the app's settings
            // page; cancel just closes the alert.
            var shouldGoToAppSettings = await Application.Current.MainPage
                .DisplayAlert(IosCameraPermissionDeniedAlertTitle,
                    IosCameraPermissionDeniedAlertMessage,
                    IosCameraPermissionDeniedAlertAccept,
                    IosCameraPermissionDeniedAlertCancel);

            if (shouldGoToAppSettings)
            {
                AppInfo.ShowSettingsUI();
            }
        }

        private static async Task<bool> AndroidRationalePromptAsync()
        {
            // True when the user taps accept, which lets the caller go on to the system permission
            // request.
            return await Application.Current.MainPage
                .DisplayAlert(AndroidCameraRationaleAlertTitle,
                    AndroidCameraRationaleAlertMessage,
                    AndroidCameraRationaleAlertAccept,
                    AndroidCameraRationaleAlertCancel);
        }
    }
}
