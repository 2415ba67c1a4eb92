using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Core.PushNotifications;

/// <summary>
/// True once the platform's push notifications are set up, so a member can be registered for them.
/// </summary>
public class PushNotificationsInitializedSubject : MitarelBehaviorSubject<bool>
{
    public PushNotificationsInitializedSubject() : base(false)
    {
    }
}
