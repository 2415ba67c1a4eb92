/*
 * Adapts the shared push-notification handler to Android by passing each operation to
 * IAndroidPushNotificationService. The Azure-style hub connection string and app identifier come
 * from the push settings. Initialize must run before registration events can reach the base class.
 * iOS-only operations either throw or return fixed values.
 */
using ApiService.Interfaces;
using NORRATEC.Core.PushNotifications;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;
using Microsoft.Maui.Devices;
using System.Diagnostics.CodeAnalysis;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;

namespace NORRATEC.Core.Maui;

public class PushNotificationsHandlerMaui : PushNotificationsHandler
{
    private readonly IAsyncHelper _asyncHelper;
    private readonly IPushNotificationsSettings _pushNotificationsSettings;
    private readonly IAndroidPushNotificationService _androidPushNotificationsService;

    public PushNotificationsHandlerMaui(
        ISettingsManager settingsManager,
        IMobileNotificationService mobileNotificationService,
        IAsyncHelper asyncHelper,
        IAndroidPushNotificationService androidPushNotificationService,
        IPushNotificationsSettings pushNotificationsSettings,
        PushNotificationsInitializedSubject pushNotificationsInitializedSubject)
        : base(settingsManager, mobileNotificationService, pushNotificationsInitializedSubject)
    {
        _asyncHelper = asyncHelper;
        _pushNotificationsSettings = pushNotificationsSettings;
        _androidPushNotificationsService = androidPushNotificationService;
    }

    public override void Initialize()
    {
        // Each registration event starts OnRegisteredForRemoteNotifications in a fire-and-forget
        // call, so the event raiser does not wait for it. Every call to Initialize adds another
        // subscription.
        _androidPushNotificationsService.RegisteredForRemoteNotifications += (_, e)
            => _asyncHelper.FireAndForget(() => OnRegisteredForRemoteNotifications(e));

        // OnInitialized runs only after the event handler is attached.
        OnInitialized();
    }

    public override Task RegisterForPushNotificationsAsync(long? memberId)
    {
        // Registration starts and the method returns at once. The result comes back later through
        // the RegisteredForRemoteNotifications event.
        _androidPushNotificationsService.RegisterForPushNotifications(
            _pushNotificationsSettings.NotificationHubConnectionString,
            _pushNotificationsSettings.NotificationHubAppIdentifier,
            memberId);

        return Task.CompletedTask;
    }

    public override Task UnregisterFromPushNotificationsAsync()
    {
        // The stored PnsIdentifier is passed only if it is a string. Any other value, or no value,
        // passes null.
        _androidPushNotificationsService.UnregisterFromPushNotifications(
            _pushNotificationsSettings.NotificationHubConnectionString,
            _pushNotificationsSettings.NotificationHubAppIdentifier,
            _settingsManager.PnsIdentifier as string);

        return Task.CompletedTask;
    }

    public override void HandleReceivedPushNotification(IPushNotification pushNotification)
        => _androidPushNotificationsService.HandleRemoteNotification((AndroidPushNotification)pushNotification);

    public override Task HandleEnabledRemoteNotificationsAsync(object deviceToken)
        => throw new NotImplementedException($"{nameof(HandleEnabledRemoteNotificationsAsync)} is not supported on {DeviceInfo.Platform}.");

    public override Task<bool> RequestAuthorizationAsync()
        => Task.FromResult(false);

    public override Task<bool> ArePushNotificationsEnabledAsync()
        => Task.FromResult(_androidPushNotificationsService.IsPushNotificationsEnabled);

    public override Task<NORRATEC.Mvvm.Interfaces.Enums.PushNotificationAuthorizationStatus>
        GetNotificationAuthorizationStatusAsync()
        => throw new NotImplementedException($"{nameof(GetNotificationAuthorizationStatusAsync)} is not supported on {DeviceInfo.Platform}.");
}
