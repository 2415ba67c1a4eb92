using System;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces;

/// <summary>
/// What the app asks of the phone's platform.
/// </summary>
public interface IPlatformService
{
    RuntimePlatformType RuntimePlatform { get; }

    bool IsFirstLaunchEver { get; }

    string CurrentVersion { get; }

    Task ComposeEmailAsync(string emailAddress);

    void MakePhoneCall(string phoneNumber);

    /// <summary>
    /// Calls back at every interval for as long as the callback returns true.
    /// </summary>
    void StartTimer(TimeSpan interval, Func<bool> callback);

    void ShowApplicationSystemSettingsUI();
}
