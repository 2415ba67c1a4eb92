/*
 * Wraps each received Firebase message as an Android push notification, with the app's push icon
 * and the notification channel id and name, and hands it to the shared base service with a
 * resolved push-notification handler.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Firebase.Messaging;
using LorbeBex.Helpers;
using Xamarin.Forms;
using NORRATEC.Android.Shared.Services;
using NORRATEC.Mvvm.Interfaces.Xamarin.Models;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Interfaces;

namespace LorbeBex.Droid.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class IxdaDorMessagingService : NorratecFirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            // The handler is resolved anew for every message rather than kept in a field.
            var _pushNotificationsHandler = ServiceProvider.ResolveService<IPushNotificationsHandler>();
            base.OnMessageReceived(new AndroidPushNotification(message, Resource.Drawable.fcm_push_icon, NotificationChannelId, NotificationChannelName), _pushNotificationsHandler);
        }
    }
}
