using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Core.PushNotifications;

/// <summary>
/// The platform-independent part of push notification handling: the received and tapped events,
/// the initialized state, the identifier the platform gives at registration and the clearing of the
/// member's notification tracking. Each platform supplies the registration and the display.
/// </summary>
public abstract class PushNotificationsHandler : IPushNotificationsHandler
{
    protected readonly ISettingsManager _settingsManager;
    private readonly IMobileNotificationService _mobileNotificationService;
    private readonly PushNotificationsInitializedSubject _pushNotificationsInitializedSubject;

    protected PushNotificationsHandler(
        ISettingsManager settingsManager,
        IMobileNotificationService mobileNotificationService,
        PushNotificationsInitializedSubject pushNotificationsInitializedSubject)
    {
        _settingsManager = settingsManager;
        _mobileNotificationService = mobileNotificationService;
        _pushNotificationsInitializedSubject = pushNotificationsInitializedSubject;
    }

    public event EventHandler<PushNotificationReceivedArgs>? PushNotificationReceived;

    public event EventHandler<PushNotificationTappedArgs>? PushNotificationTapped;

    public bool IsInitialized { get; private set; }

    public abstract void Initialize();

    public abstract Task RegisterForPushNotificationsAsync(long? memberId);

    public abstract Task UnregisterFromPushNotificationsAsync();

    public abstract void HandleReceivedPushNotification(IPushNotification pushNotification);

    public abstract Task HandleEnabledRemoteNotificationsAsync(object deviceToken);

    public abstract Task<bool> RequestAuthorizationAsync();

    public abstract Task<bool> ArePushNotificationsEnabledAsync();

    public abstract Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync();

    public virtual void OnRemoteNotificationReceived(PushNotificationReceivedArgs args)
    {
        PushNotificationReceived?.Invoke(this, args);
    }

    public virtual void OnRemoteNotificationTapped(PushNotificationTappedArgs args)
    {
        PushNotificationTapped?.Invoke(this, args);
    }

    /// <summary>
    /// The API stops counting the notifications sent to the member; the cancellation token is not
    /// passed on, as the API call takes none.
    /// </summary>
    public async Task ClearPushNotificationTrackingAsync(long memberId, CancellationToken cancellationToken)
    {
        await _mobileNotificationService.ClearPushNotificationTrackingAsync(memberId);
    }

    /// <summary>
    /// Marks the handler initialized and tells the subject, so members waiting for it get
    /// registered.
    /// </summary>
    protected void OnInitialized()
    {
        IsInitialized = true;
        _pushNotificationsInitializedSubject.OnNext(true);
    }

    /// <summary>
    /// Keeps the identifier the platform gave this device, which unregistering hands back.
    /// </summary>
    protected void OnRegisteredForRemoteNotifications(RegisteredForRemoteNotificationArgs args)
    {
        _settingsManager.PnsIdentifier = args.PnsIdentifer;
    }
}
