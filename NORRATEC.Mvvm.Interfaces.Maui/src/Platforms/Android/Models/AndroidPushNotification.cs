using NORRATEC.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;

/// <summary>
/// A push notification as Android delivers it: the platform's message and how to show it (icon
/// and notification channel).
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
    /// The platform's message (a Firebase RemoteMessage on the phone).
    /// </summary>
    public object Payload { get; }

    /// <summary>
    /// Drawable resource id of the notification's small icon.
    /// </summary>
    public int NotificationImage { get; }

    public string NotificationChannelId { get; }

    public string NotificationChannelName { get; }
}
