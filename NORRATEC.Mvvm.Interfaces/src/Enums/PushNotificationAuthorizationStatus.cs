/*
 * Notification permission states start at 1, so default value 0 matches no member.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
    public enum PushNotificationAuthorizationStatus
    {
        Denied = 1,
        Authorized = 2,
        Unknown = 3
    }
}
