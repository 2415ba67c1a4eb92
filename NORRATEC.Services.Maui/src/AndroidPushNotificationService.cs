/*
 * Registers the device with an Azure Notification Hub using its Firebase Cloud Messaging token,
 * removes that registration again, and turns incoming FCM messages into local Android
 * notifications. Registration stores the connection values, asks for the notification permission
 * on API 33 and later, and then runs ProcessRegisterActionAsync in the background. If the
 * permission had to be requested, OnPermissionRequestResultReceived resumes the same path with the
 * stored values. The hub registration id is kept in Preferences, so later calls reuse or update
 * the existing registration instead of creating another, and unregistering clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Installations;
using Firebase.Messaging;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.EventArgs;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;
using Microsoft.Azure.NotificationHubs;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using Activity =  Android.App.Activity;
using Application =  Android.App.Application;

namespace NORRATEC.Services.Maui;

public sealed class AndroidPushNotificationService : IAndroidPushNotificationService
{
    /// <summary>
    /// Event fires when a remote notification is received
    /// </summary>
    public event EventHandler<PushNotificationReceivedArgs> RemoteNotificationReceived;

    /// <summary>
    /// Event fires when it has registered successfully to push notifications
    /// </summary>
    public event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications;

    /// <summary>
    /// Keys read from the data payload when a message has no notification part, and reused as extra
    /// names on the tap intent.
    /// </summary>
    private const string MessageTitleName = "title";
    private const string MessageBodyName = "message";
    /// <summary>
    /// Preferences key for the stored hub registration id; an empty value means there is no known
    /// registration.
    /// </summary>
    private const string AndroidNotificationHubRegistrationIdKey = "AndroidNotificationHubRegistrationIdKey";

    private readonly IAsyncHelper _asyncHelper;
    private readonly IMitarelLogger _logger;
    private readonly Random _random;

    /// <summary>
    /// Created on first use by GetHub and then reused for every later call.
    /// </summary>
    private NotificationHubClient _hub;
    /// <summary>
    /// Kept from the last RegisterForPushNotifications call so that registration can resume once
    /// the permission is granted.
    /// </summary>
    private string _connectionString;
    private string _appIdentifier;
    private string _memberId;

    public bool IsPushNotificationsEnabled
    {
        get
        {
            // Blocks until Firebase returns the token; see GetFirebaseToken.
            var firebaseToken = GetFirebaseToken();

            // AreNotificationsEnabled is only asked on API 24 and later, and older versions count
            // as permitted; a missing manager counts as disabled.
            var hasPermission = Build.VERSION.SdkInt >= BuildVersionCodes.N
                ? NotificationManager.FromContext(Platform.AppContext)?.AreNotificationsEnabled() ?? false
                : true;

            return hasPermission && !string.IsNullOrWhiteSpace(firebaseToken);
        }
    }

    public AndroidPushNotificationService(IAsyncHelper asyncHelper, IMitarelLogger logger)
    {
        _asyncHelper = asyncHelper;
        _logger = logger;
        _random = new Random();
    }

    /// <summary>
    /// Registers the device with the platform push notification service.
    /// </summary>
    /// <param name="connectionString">Platform connection string</param>
    /// <param name="appIdentifier">Platform app identifier</param>
    /// <param name="memberId">Login member id</param>
    public void RegisterForPushNotifications(string connectionString, string appIdentifier, long? memberId = null)
    {
        // Without both values no hub client can be built, so nothing is stored or requested.
        if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
        {
            return;
        }

        _connectionString = connectionString;
        _appIdentifier = appIdentifier;
        // The member id becomes a registration tag; null leaves the registration untagged.
        _memberId = memberId?.ToString();

        if (!HasNotificationPermission())
        {
            // Uses request code 0. The answer comes back through
            // OnPermissionRequestResultReceived, which resumes with the values stored above. With
            // no current activity, nothing is asked.
            Platform.CurrentActivity?.RequestPermissions(["android.permission.POST_NOTIFICATIONS"], 0);
            return;
        }
        RegisterForPushNotificationsInternal(_connectionString, _appIdentifier, _memberId);
    }

    /// <summary>
    /// Handles the android push notification.
    /// </summary>
    /// <param name="pushNotification"></param>
    public void HandleRemoteNotification(AndroidPushNotification pushNotification)
    {
        try
        {
            // Notification channels exist only from API 26; creating one again with an existing id
            // does not duplicate it.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                using var notificationChannel = new NotificationChannel(pushNotification.NotificationChannelId, pushNotification.NotificationChannelName, NotificationImportance.Default);
                NotificationManager.FromContext(Platform.AppContext)?.CreateNotificationChannel(notificationChannel);
            }

            // The payload must be a Firebase RemoteMessage; any other object throws here and is
            // only logged.
            using var remoteMessage = (RemoteMessage)pushNotification.Payload;

            using var remoteMessageNotification = remoteMessage.GetNotification();

            // A message with a notification part uses its title and body. A data-only message uses
            // the title and message data keys, and a missing key leaves that text null.
            if (remoteMessageNotification is not null)
            {
                ShowRemoteNotification(remoteMessageNotification.Title, remoteMessageNotification.Body, pushNotification.NotificationImage,
                    pushNotification.NotificationChannelId);
            }
            else
            {
                remoteMessage.Data.TryGetValue(MessageTitleName, out var messageTitle);
                remoteMessage.Data.TryGetValue(MessageBodyName, out var messageBody);
                ShowRemoteNotification(messageTitle, messageBody, pushNotification.NotificationImage, pushNotification.NotificationChannelId);
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }

    /// <summary>
    /// Unregisters the device from the push notification service.
    /// </summary>
    /// <param name="connectionString">Platform connection string</param>
    /// <param name="appIdentifier">Platform app identifier</param>
    /// <param name="pns">Platform pns, default is gcm</param>
    public void UnregisterFromPushNotifications(string connectionString, string appIdentifier, string pns = null)
    {
        if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
        {
            return;
        }

        // Runs in the background; ProcessUnregisterActionAsync catches and logs its own errors, so
        // the caller gets no result.
        _asyncHelper.FireAndForget(() => ProcessUnregisterActionAsync(connectionString, appIdentifier), AsyncMode.Operational);
    }

    private async Task ProcessUnregisterActionAsync(string connectionString, string appIdentifier)
    {
        try
        {
            var token = GetFirebaseToken();

            if (string.IsNullOrEmpty(token))
            {
                return;
            }

            var hub = GetHub(connectionString, appIdentifier);
            var registrationKey = GetRegistrationKey();

            // The stored id must still exist in the hub; otherwise nothing is deleted and the
            // stored key is left unchanged.
            if (string.IsNullOrEmpty(registrationKey) || !await hub.RegistrationExistsAsync(registrationKey))
            {
                return;
            }

            // Deletion is by FCM token, so every registration with this channel handle is removed,
            // not only the stored one; the stored id is cleared afterwards.
            await hub.DeleteRegistrationsByChannelAsync(token);
            SetRegistrationKey(string.Empty);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    /// <summary>
    /// Triggered when a permission request is granted or denied.
    /// </summary>
    public void OnPermissionRequestResultReceived(PermissionRequestResultArgs args)
    {
        // Only a grant of the notification permission resumes registration; a denial leaves the
        // device unregistered until the next call.
        if (args.Permission == "android.permission.POST_NOTIFICATIONS" && args.Result == Android.Content.PM.Permission.Granted)
        {
            RegisterForPushNotificationsInternal(_connectionString, _appIdentifier, _memberId);
        }
    }

    private void RegisterForPushNotificationsInternal(string connectionString, string appIdentifier, string memberId)
    {
        if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
        {
            return;
        }

        _asyncHelper.FireTaskAndForget(() => ProcessRegisterActionAsync(connectionString, appIdentifier, memberId), AsyncMode.Operational);
    }

    private async Task ProcessRegisterActionAsync(string connectionString, string appIdentifier, string memberId)
    {
        try
        {
            var token = GetFirebaseToken();

            // Checked again because this runs later and the permission may have changed in the
            // meantime.
            if (string.IsNullOrEmpty(token) || !HasNotificationPermission())
            {
                return;
            }

            var hub = GetHub(connectionString, appIdentifier);
            var registrationKey = GetRegistrationKey();
            // An existing hub registration is reused, so repeated calls do not create duplicates;
            // its tags are brought up to date when the member id is missing from them.
            if (!string.IsNullOrEmpty(registrationKey) && await hub.RegistrationExistsAsync(registrationKey))
            {
                var registration = await hub.GetRegistrationAsync<RegistrationDescription>(registrationKey);
                var tags = GetTags(memberId).ToList();
                // Example: with member 42 and stored tags {7}, the list [42] is not all present,
                // so the tags become {42}. With no member id the list is empty and All returns
                // true, so nothing is updated.
                if (registration is not null && !tags.All(tag => registration.Tags?.Contains(tag) == true))
                {
                    registration.Tags = new HashSet<string>(tags);
                    await hub.UpdateRegistrationAsync(registration);
                }

                return;
            }

            // No valid stored registration exists, so a new FCM v1 native one is created with the
            // member tag and its id is stored for the next call.
            var registerDevice = await hub.CreateFcmV1NativeRegistrationAsync(token, GetTags(memberId));
            SetRegistrationKey(registerDevice?.RegistrationId);
            // Raised only for a new registration, not when an existing one is reused.
            RegisteredForRemoteNotifications?.Invoke(this, new RegisteredForRemoteNotificationArgs(registerDevice?.PnsHandle));
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    private void ShowRemoteNotification(string messageTitle, string messageBody, int notificationImage, string notificationChannel)
    {
        // Tapping the notification reopens the current activity type, or the launch activity when
        // none is current; ClearTop reuses it if it is already on the stack.
        using var intent = Platform.CurrentActivity is not null
            ? new Intent(Platform.AppContext, Platform.CurrentActivity.GetType())
            : Platform.AppContext.PackageManager?.GetLaunchIntentForPackage(Platform.AppContext.PackageName);
        intent.AddFlags(ActivityFlags.ClearTop);
        intent.PutExtra(MessageTitleName, messageTitle);
        intent.PutExtra(MessageBodyName, messageBody);

        // From API 31 a pending intent must declare mutability, so Immutable is used there and
        // OneShot before; UpdateCurrent keeps the extras of this message.
        var pendingIntentFlags = Build.VERSION.SdkInt >= BuildVersionCodes.S
            ? PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent
            : PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent;

        // The id doubles as the pending intent request code. Each notification therefore gets its
        // own pending intent, and UpdateCurrent does not overwrite the extras of another
        // notification that is still shown.
        var notificationId = GenerateNotificationId();

        var pendingIntent = PendingIntent.GetActivity(Platform.AppContext, notificationId, intent, pendingIntentFlags);

        // AutoCancel removes the notification when it is tapped.
        using var notificationBuilder = new NotificationCompat.Builder(Platform.AppContext, notificationChannel)
            .SetContentTitle(messageTitle)
            .SetSmallIcon(notificationImage)
            .SetContentText(messageBody)
            .SetPriority(NotificationCompat.PriorityDefault)
            .SetAutoCancel(true)
                .SetVisibility(NotificationCompat.VisibilityPublic)
            .SetContentIntent(pendingIntent);

        var manager = NotificationManager.FromContext(Platform.AppContext);
        using var notification = notificationBuilder.Build();
        // Posting with an id already in use would replace that notification, which is why
        // GenerateNotificationId picks an unused one.
        manager?.Notify(notificationId, notification);
    }

    private int GenerateNotificationId()
    {
        var statusBarNotifications = NotificationManager.FromContext(Platform.AppContext)?.GetActiveNotifications();
        // Next(9999) gives a value from 0 to 9998.
        var notificationId = _random.Next(9999);
        if (statusBarNotifications.IsNullOrEmpty())
        {
            return notificationId;
        }

        var notificationIds = statusBarNotifications.Select(statusBarNotification => statusBarNotification.Id).ToList();

        // Redraws until no active notification uses the id; for example, with ids 12 and 507
        // showing, a draw of 507 is drawn again.
        while (notificationIds.Contains(notificationId))
        {
            notificationId = _random.Next(9999);
        }

        return notificationId;
    }

    private IEnumerable<string> GetTags(string memberId)
    {
        var tags = new List<string>();
        if (!string.IsNullOrEmpty(memberId))
        {
            tags.Add(_memberId);
        }

        return tags;
    }

    private NotificationHubClient GetHub(string connectionString, string appIdentifier)
    {
        // The client is built once from the first arguments and returned for all later calls.
        return _hub ??= new NotificationHubClient(connectionString, appIdentifier);
    }

    private static string GetRegistrationKey()
    {
        return Preferences.Get(AndroidNotificationHubRegistrationIdKey, string.Empty);
    }

    private static void SetRegistrationKey(string value)
    {
        // Null is stored as an empty string, which GetRegistrationKey reads as no registration.
        Preferences.Set(AndroidNotificationHubRegistrationIdKey, value ?? string.Empty);
    }

    private static string GetFirebaseToken()
    {
        var firebaseTokenTask = FirebaseMessaging.Instance.GetToken();
        // The Play Services task is awaited on a thread-pool thread while the caller blocks on the
        // result, so this runs synchronously.
        var result = Task.Run(() => Android.Gms.Tasks.TasksClass.Await(firebaseTokenTask)).GetAwaiter().GetResult();
        return result.ToString();
    }

    private static bool HasNotificationPermission()
    {
        // Below API 33 notifications need no runtime permission, so the result is true; from API
        // 33 on, the current activity is checked.
        return Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu ||
               Platform.CurrentActivity.CheckSelfPermission("android.permission.POST_NOTIFICATIONS") == Android.Content.PM.Permission.Granted;
    }
}
