using Android.Runtime;
using Firebase.Messaging;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions.Enums;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;
using MITAREL.DependencyInjection.Abstractions;

namespace NORRATEC.Services.Maui;

/// <summary>
/// Handles incoming Firebase Cloud Messaging messages at the service level.
/// </summary>
/// <remarks>
/// <para>
/// Inherit from this class and decorate the subclass with a <c>[Service]</c> attribute to register
/// it as a Firebase Cloud Messaging receiver. The subclass must also be decorated with
/// <c>[IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]</c>.
/// </para>
/// <para>
/// Notifications can be configured via the Azure PN portal with any extra data, undisplayed payload
/// data can be obtained via the <see cref="OnMessageReceived(RemoteMessage)"/> event.
/// If a notification should be shown while the app is in the foreground, set the payload data
/// using the <c>data</c> key or show the notification manually.
/// </para>
/// <para>
/// For the FCM <c>RemoteMessage</c> notification key structure reference, see:
/// https://firebase.google.com/docs/cloud-messaging/http-server-ref
/// </para>
/// <para>
/// Should be combined with the <see cref="NorratecFirebaseInstanceService"/>
/// as both classes work together to provide push notifications.
/// Requires a <c>google-services.json</c> file with the correct Firebase configuration.
/// </para>
/// <para>
/// Note: Push notifications do not work on emulators or simulators.
/// A physical device is required for FCM registration and message delivery.
/// </para>
/// </remarks>
public abstract class NorratecFirebaseMessagingService : FirebaseMessagingService
{
	private readonly IAndroidPushNotificationService _androidPushNotificationService;
	
	/// <summary>
	/// Called when the client receives a new Firebase Cloud Messaging message.
	/// </summary>
	/// <param name="pushNotification">The received push notification</param>
	/// <param name="pushNotificationsHandler">Push notifications handler</param>
	public void OnMessageReceived(AndroidPushNotification pushNotification,
		IPushNotificationsHandler pushNotificationsHandler)
	{
		pushNotificationsHandler.HandleReceivedPushNotification(pushNotification);
	}

	/// <summary>
	/// Drawable resource id used as the notification's small icon.
	/// </summary>
	protected abstract int SmallImage { get; }

	/// <summary>
	/// New Android notification channels are required when running on Android API Level >= 26.
	/// Populate <see cref="NotificationChannelId"/> and <see cref="NotificationChannelName"/> accordingly.
	/// </summary>
	protected virtual string NotificationChannelId { get; } = "1";

	protected virtual string NotificationChannelName { get; } = "App Notifications";

	protected NorratecFirebaseMessagingService()
	{
		// Guard makes a missing registration of the push service fail when the service is
		// constructed.
		_androidPushNotificationService = MitarelServiceProvider.Get<IAndroidPushNotificationService>().Guard();
	}

	/// <summary>
	/// This method is called when a send message is received. This can be while in the foreground, background, or closed
	/// state
	/// </summary>
	/// <param name="message">Message</param>
	public override void OnMessageReceived(RemoteMessage message)
	{
		// Every received message is shown as a local notification, including data-only messages.
		base.OnMessageReceived(message);

		_androidPushNotificationService.HandleRemoteNotification(
			new AndroidPushNotification(message, SmallImage, NotificationChannelId, NotificationChannelName));
	}
}
