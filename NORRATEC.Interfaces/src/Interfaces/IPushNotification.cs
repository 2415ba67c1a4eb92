namespace NORRATEC.Interfaces;

/// <summary>
/// A push notification as the platform delivers it; each platform's handler casts it to its own type.
/// </summary>
public interface IPushNotification
{
}
