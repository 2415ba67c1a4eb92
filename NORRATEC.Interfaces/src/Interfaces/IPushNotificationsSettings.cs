namespace NORRATEC.Interfaces;

/// <summary>
/// The brand's notification hub the device registers with for push notifications.
/// </summary>
public interface IPushNotificationsSettings
{
    string NotificationHubConnectionString { get; }

    string NotificationHubAppIdentifier { get; }
}
