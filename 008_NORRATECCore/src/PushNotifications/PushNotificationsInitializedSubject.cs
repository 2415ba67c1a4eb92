using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Core.PushNotifications;

/// <summary>
/// Whether the platform push notification handler has been initialized; false until it reports
/// so. Registration for push notifications waits for true.
/// </summary>
public class PushNotificationsInitializedSubject : MitarelBehaviorSubject<bool>
{
    public PushNotificationsInitializedSubject()
        : base(false)
    {
    }
}
