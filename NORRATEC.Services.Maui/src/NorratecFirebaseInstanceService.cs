using Android.Runtime;
using Firebase.Iid;
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;

namespace NORRATEC.Services.Maui;

/// <summary>
/// Listens for Firebase Cloud Messaging token refreshes and registers the device in the notification hub.
/// </summary>
/// <remarks>
/// <para>
/// Inherit from this class and decorate it with a <c>[Service]</c> attribute to make it available
/// to Firebase Cloud Messaging. The class must also be decorated with
/// <c>[IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]</c>.
/// </para>
/// </remarks>
public abstract class NorratecFirebaseInstanceService : FirebaseInstanceIdService
{
	/// <summary>
	/// Registration runs in the background so the token callback returns right away; the member id
	/// tags the registration.
	/// </summary>
	public void OnTokenRefresh(IPushNotificationsHandler pushNotificationsHandler, long? memberId)
	{
		MitarelCoreStatics.AsyncHelper.FireTaskAndForget(
			() => pushNotificationsHandler.RegisterForPushNotificationsAsync(memberId), AsyncMode.Operational);
	}
}
