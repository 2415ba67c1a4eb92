using NORRATEC.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;

/// <summary>
/// A push notification received on Android: the message as the push service delivered it, and how
/// to show it (small icon, notification channel).
/// </summary>
public class AndroidPushNotification : IPushNotification
{
    public AndroidPushNotification(object payload, int notificationImage, string notificationChannelId, string notificationChannelName)
    {
        Payload = payload;
        NotificationImage = notificationImage;
        NotificationChannelId = notificationChannelId;
        NotificationChannelName = notificationChannelName;
    }

    /// <summary>
    /// The received message (Firebase's RemoteMessage on a phone).
    /// </summary>
    public object Payload { get; }

    /// <summary>
    /// Drawable resource id of the notification's small icon.
    /// </summary>
    public int NotificationImage { get; }

    public string NotificationChannelId { get; }

    public string NotificationChannelName { get; }
}
