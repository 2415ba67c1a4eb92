using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;

/// <summary>
/// Push notifications on Android: registration of the device with the brand's notification hub
/// and the display of the notifications it receives.
/// </summary>
public interface IAndroidPushNotificationService
{
    /// <summary>
    /// Raised once the device is registered, with the identifier the push service gave it.
    /// </summary>
    event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications;

    /// <summary>
    /// Whether the user allows notifications and the device has a push token.
    /// </summary>
    bool IsPushNotificationsEnabled { get; }

    void RegisterForPushNotifications(string connectionString, string appIdentifier, long? memberId = null);

    void UnregisterFromPushNotifications(string connectionString, string appIdentifier, string? pns = null);

    /// <summary>
    /// Shows a received notification.
    /// </summary>
    void HandleRemoteNotification(AndroidPushNotification pushNotification);
}
