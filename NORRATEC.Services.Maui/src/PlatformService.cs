/*
 * Exposes device and app facilities from .NET MAUI behind IPlatformService: platform type, version
 * tracking, email and phone dialer, a repeating timer, and settings pages. Opening the general
 * system settings is delegated to a device-specific service.
 */
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace NORRATEC.Services.Maui;

public class PlatformService : IPlatformService
{
    private readonly IDeviceSpecificService _deviceSpecificService;

    public PlatformService(IDeviceSpecificService deviceSpecificService)
    {
        _deviceSpecificService = deviceSpecificService;
    }

    /// <summary>
    /// Every platform other than iOS is reported as Android.
    /// </summary>
    public RuntimePlatformType RuntimePlatform => DeviceInfo.Platform == DevicePlatform.iOS
        ? RuntimePlatformType.iOS
        : RuntimePlatformType.Android;

    public bool IsFirstLaunchEver => VersionTracking.IsFirstLaunchEver;

    public string CurrentVersion => VersionTracking.CurrentVersion;

    public async Task ComposeEmailAsync(string emailAddress)
    {
        try
        {
            // Opens the platform mail composer addressed to the single given recipient, with no
            // subject or body set.
            await Email.ComposeAsync(new EmailMessage
            {
                To = new List<string>(1)
                {
                    emailAddress
                }
            });
        }
        catch
        {
            // ignored
        }
    }

    public void MakePhoneCall(string phoneNumber)
    {
        try
        {
            PhoneDialer.Open(phoneNumber);
        }
        catch
        {
            // ignored
        }
    }

    public void StartTimer(TimeSpan interval, Func<bool> callback)
    {
        // The timer fires after each interval while the callback returns true and stops once it
        // returns false.
        Device.StartTimer(interval, callback);
    }

    public void ShowApplicationSystemSettingsUI()
    {
        // Opens this app's own settings page, whereas ShowSystemSettingsUI leaves the choice of
        // page to the device-specific service.
        AppInfo.ShowSettingsUI();
    }

    public void ShowSystemSettingsUI()
    {
        _deviceSpecificService.ShowSystemSettingsUI();
    }
}
