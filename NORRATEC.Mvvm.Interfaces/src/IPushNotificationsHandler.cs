using System;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// IsInitialized reports whether Initialize has taken effect. RegisterForPushNotificationsAsync
    /// takes a nullable member id, so registration can happen before a member is known.
    /// ClearPushNotificationTrackingAsync, by contrast, needs a concrete id. The device token
    /// arrives as object, as in RegisteredForRemoteNotificationArgs, so implementations cast it to
    /// their platform type.
    /// </summary>
    public interface IPushNotificationsHandler
    {
        /// <summary>
        /// Fires when a local notification is on the screen
        /// </summary>
        event EventHandler<PushNotificationReceivedArgs> PushNotificationReceived;

        /// <summary>
        /// Fires when user taps a local notification
        /// </summary>
        event EventHandler<PushNotificationTappedArgs> PushNotificationTapped;

        /// <summary>
        /// Is Initialized by the operating system
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Initializes Local Notifications Plugin
        /// </summary>
        void Initialize();

        /// <summary>
        /// Registers the device for Push Notifications
        /// </summary>
        Task RegisterForPushNotificationsAsync(long? memberId);

        /// <summary>
        /// Unregisters the device from Push Notifications
        /// </summary>
        Task UnregisterFromPushNotificationsAsync();

        /// <summary>
        /// Handles a notification on the screen
        /// </summary>
        void HandleReceivedPushNotification(IPushNotification pushNotification);

        /// <summary>
        /// Handles a registered device for Push Notifications 
        /// </summary>
        Task HandleEnabledRemoteNotificationsAsync(object deviceToken);

        /// <summary>
        /// OnRemoteNotificationReceived
        /// </summary>
        void OnRemoteNotificationReceived(PushNotificationReceivedArgs args);

        /// <summary>
        /// OnRemoteNotificationTapped
        /// </summary>
        void OnRemoteNotificationTapped(PushNotificationTappedArgs args);

        /// <summary>
        /// Request authorization for push notifications
        /// </summary>
        Task<bool> RequestAuthorizationAsync();

        /// <summary>
        /// Check if push notification is enabled
        /// </summary>
        Task<bool> ArePushNotificationsEnabledAsync();

        /// <summary>
        /// Get the notification authorization status
        /// </summary>
        Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync();

        /// <summary>
        /// Clear the push notification tracking
        /// </summary>
        Task ClearPushNotificationTrackingAsync(long memberId, CancellationToken cancellationToken);
    }
}
