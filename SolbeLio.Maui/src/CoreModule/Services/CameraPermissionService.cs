/*
 * Checks the camera permission, asks for it if needed, and returns whether it ends up granted. The
 * public method passes the work to the async helper to run on the main thread, where the
 * permission calls and alerts run. A denial on iOS is not asked again; instead an alert offers the
 * settings screen. When the platform says a rationale should be shown, the user must accept an
 * alert before the system request is made.
 */
using Microsoft.Maui.ApplicationModel;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Services;

public sealed class CameraPermissionService(
	MITAREL.Core.Abstractions.Interfaces.IAsyncHelper asyncHelper)
	: ICameraPermissionService
{
	public async Task<bool> CheckAndRequestCameraPermissionAsync()
	{
		var result = await asyncHelper.ExecuteDeferredTaskOnMainThreadAsync<bool>(
			InternalCheckAndRequestCameraPermissionAsync);
		
		return result;
	}
	
	static async Task<bool> InternalCheckAndRequestCameraPermissionAsync()
	{
		PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.Camera>();
		if (status == PermissionStatus.Granted)
			return true;

		// On iOS a denied permission can only be changed in Settings, so the result is false
		// whichever button the user picks.
		if (status == PermissionStatus.Denied && Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
		{
			await OnIosPermissionDeniedAsync();
			return false;
		}

		// If the user dismisses the rationale alert, false is returned and the system is never
		// asked.
		if (Permissions.ShouldShowRationale<Permissions.Camera>())
		{
			bool isProceedToRequestingCameraPermissionInAndroid = await AndroidRationalePromptAsync();
			if (!isProceedToRequestingCameraPermissionInAndroid)
				return false;
		}

		// This is reached for any status other than Granted or iOS Denied, after any accepted
		// rationale, and only Granted counts as success.
		status = await Permissions.RequestAsync<Permissions.Camera>();
		return status == PermissionStatus.Granted;
	}

	static async Task OnIosPermissionDeniedAsync()
	{
		if (await Application.Current.MainPage.DisplayAlert(
			    TextResources.IosCameraPermissionDeniedAlertTitle,
			    TextResources.IosCameraPermissionDeniedAlertMessage,
			    TextResources.IosCameraPermissionDeniedAlertAccept,
			    TextResources.IosCameraPermissionDeniedAlertCancel))
		{
			// This runs only when the accept button is chosen and opens the app's settings page.
			AppInfo.ShowSettingsUI();
		}
	}

	static async Task<bool> AndroidRationalePromptAsync()
	{
		return await Application.Current.MainPage.DisplayAlert(
			TextResources.AndroidCameraRationaleAlertTitle, 
			TextResources.AndroidCameraRationaleAlertMessage,
			TextResources.AndroidCameraRationaleAlertAccept, 
			TextResources.AndroidCameraRationaleAlertCancel);
	}
}
