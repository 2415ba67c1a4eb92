using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;

/// <summary>
/// The Android side of push notifications: registering the device with the notification hub and
/// showing the notifications that arrive.
/// </summary>
public interface IAndroidPushNotificationService
{
    /// <summary>
    /// Raised once the device is registered, with the platform's identifier of it.
    /// </summary>
    event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications;

    bool IsPushNotificationsEnabled { get; }

    void RegisterForPushNotifications(string connectionString, string appIdentifier, long? memberId = null);

    void UnregisterFromPushNotifications(string connectionString, string appIdentifier, string? pns = null);

    void HandleRemoteNotification(AndroidPushNotification pushNotification);
}
