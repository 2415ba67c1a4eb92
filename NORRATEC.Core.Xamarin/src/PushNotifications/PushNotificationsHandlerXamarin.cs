/*
 * Adapts the shared push-notification handler to Xamarin.Forms by choosing, from
 * Device.RuntimePlatform, between an iOS service and an Android service and forwarding each
 * operation to it. Initialize subscribes to the chosen service's registration and notification
 * events and passes them, wrapped in AsyncHelper.FireAndForget, to the base class's
 * OnRegisteredForRemoteNotifications and OnRemoteNotificationReceived. Registration and
 * unregistration hand the notification hub connection string and app identifier from IAppSecrets
 * to the service. On iOS, unregistration also uses the PNS identifier kept by the settings
 * manager. Initialize rejects platforms other than iOS and Android, several methods ignore them,
 * and the two boolean queries return false for them.
 */
using NORRATEC.Core.PushNotifications;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using NORRATEC.Mvvm.Interfaces.Xamarin.Models;
using ApiService.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ApiService.Core.Authentication.Abstraction;

namespace NORRATEC.Core.Xamarin.PushNotifications
{
    public class PushNotificationsHandlerXamarin : PushNotificationsHandler
    {
        private readonly IApplePushNotificationsServiceXamarin _applePushNotificationsService;
        private readonly IAndroidPushNotificationServiceXamarin _androidPushNotificationsService;

        private readonly ILogger _logger;
        private readonly AsyncHelper _asyncHelper;
        private readonly IAppSecrets _appSecrets;

        public PushNotificationsHandlerXamarin(
            ILogger logger,
            AsyncHelper asyncHelper,
            IApplePushNotificationsServiceXamarin applePushNotificationsService,
            IAndroidPushNotificationServiceXamarin androidPushNotificationService,
            ISettingsManager settingsManager,
            IMobileNotificationService mobileNotificationService,
            IAppSecrets appSecrets) : base(settingsManager, mobileNotificationService)
        {
            _applePushNotificationsService = applePushNotificationsService;
            _androidPushNotificationsService = androidPushNotificationService;
            _appSecrets = appSecrets;

            _logger = logger;
            _asyncHelper = asyncHelper;
        }

        /// <summary>
        /// Only the service for the current platform gets handlers. Each call adds another pair of
        /// handlers, so a second call makes every event be handled twice. An unsupported platform
        /// throws NotSupportedException before IsInitialized is set, leaving IsInitialized
        /// unchanged.
        /// </summary>
        public override void Initialize()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    _applePushNotificationsService.RegisteredForRemoteNotifications += (_, e) =>
                    {
                        _asyncHelper.FireAndForget(() =>
                        {
                            OnRegisteredForRemoteNotifications(e);
                        });
                    };

                    _applePushNotificationsService.RemoteNotificationReceived += (_, e) =>
                    {
                        _asyncHelper.FireAndForget(() =>
                        {
                            OnRemoteNotificationReceived(e);
                        });
                    };
                    break;

                case Device.Android:
                    _androidPushNotificationsService.RegisteredForRemoteNotifications += (_, e) =>
                    {
                        _asyncHelper.FireAndForget(() =>
                        {
                            OnRegisteredForRemoteNotifications(e);
                        });
                    };

                    _androidPushNotificationsService.RemoteNotificationReceived += (_, e) =>
                    {
                        _asyncHelper.FireAndForget(() =>
                        {
                            OnRemoteNotificationReceived(e);
                        });
                    };
                    break;

                default:
                    throw new NotSupportedException("Push Notifications are not supported on " + Device.RuntimePlatform);
            }

            IsInitialized = true;
        }

        /// <summary>
        /// iOS registration is awaited and receives the logger. Android registration is synchronous
        /// and receives the hub connection string and app identifier instead. Other platforms fall
        /// through with no action.
        /// </summary>
        public override async Task RegisterForPushNotificationsAsync(long? memberId)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    await _applePushNotificationsService.RegisterForPushNotificationsAsync(_logger, memberId);
                    break;

                case Device.Android:
                    _androidPushNotificationsService.RegisterForPushNotifications(_appSecrets.NotificationHubConnectionString, _appSecrets.NotificationHubAppIdentifier, memberId);
                    break;
            }
        }

        /// <summary>
        /// Only iOS handles the device token here, passing it with the hub secrets to the Apple
        /// service. Android and every other platform throw NotImplementedException.
        /// </summary>
        public override void HandleEnabledRemoteNotifications(object deviceToken)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                _applePushNotificationsService.HandleRegisteredForRemoteNotificationsAsync(deviceToken, _appSecrets.NotificationHubConnectionString,
                    _appSecrets.NotificationHubAppIdentifier, _logger);
            }
            else
            {
                throw new NotImplementedException("HandleEnabledRemoteNotifications is not supported on " + Device.RuntimePlatform + ".");
            }
        }

        /// <summary>
        /// The notification is cast to the current platform's type, so an AndroidPushNotification
        /// passed on iOS, or the reverse, throws InvalidCastException. Other platforms ignore the
        /// call.
        /// </summary>
        public override void HandleReceivedPushNotification(IPushNotification pushNotification)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    _applePushNotificationsService.HandleRemoteNotification((ApplePushNotification)pushNotification);
                    break;
                case Device.Android:
                    _androidPushNotificationsService.HandleRemoteNotification((AndroidPushNotification)pushNotification);
                    break;
            }
        }

        public override async Task UnregisterFromPushNotificationsAsync()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // iOS unregistration identifies the device by the PNS identifier held in the
                    // settings manager, while Android passes only the hub secrets.
                    await _applePushNotificationsService.UnregisterFromPushNotificationsAsync(_settingsManager.PnsIdentifier, _appSecrets.NotificationHubConnectionString, _appSecrets.NotificationHubAppIdentifier, _logger);
                    break;

                case Device.Android:
                    _androidPushNotificationsService.UnregisterFromPushNotifications(_appSecrets.NotificationHubConnectionString, _appSecrets.NotificationHubAppIdentifier);
                    break;
            }
        }

        /// <summary>
        /// Only iOS asks the service for authorization; Android and other platforms return false
        /// without asking.
        /// </summary>
        public override async Task<bool> RequestAuthorizationAsync()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return await _applePushNotificationsService.RequestAuthorizationAsync();

                case Device.Android:
                    return false;

                default:
                    return false;
            }
        }
        public override async Task<bool> ArePushNotificationsEnabledAsync()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    var authorizationStatus = await _applePushNotificationsService.GetNotificationAuthorizationStatusAsync();
                    // iOS counts as enabled only when the service's flag is set and the status is
                    // Authorized; e.g. a set flag with any other status gives false.
                    return _applePushNotificationsService.IsPushNotificationsEnabled && authorizationStatus == PushNotificationAuthorizationStatus.Authorized;

                case Device.Android:
                    return _androidPushNotificationsService.IsPushNotificationsEnabled;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Authorization status is read only on iOS; every other platform, Android included, throws
        /// NotImplementedException.
        /// </summary>
        public override async Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                return await _applePushNotificationsService.GetNotificationAuthorizationStatusAsync();
            }

            throw new NotImplementedException("GetNotificationAuthorizationStatusAsync is not supported on " + Device.RuntimePlatform + ".");
        }
    }
}
