/*
 * Sets up the application: it assigns brand-specific static resources, registers page mappings and
 * shell navigation, and reacts to app links and lifecycle events through reactive connectivity
 * subscriptions. On start and resume it watches location permissions, shows a no-connection popup
 * when internet access stays lost, and clears push notification tracking for a logged-in member
 * once the network is reachable. On sleep it stops the location and internet watching. A one-time
 * feature check against the API runs when internet first becomes available. Subscriptions are
 * replaced on each resume and released in Dispose.
 */
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Maui;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Extensions;
using NORRATEC.Mvvm.Subjects;
using Microsoft.Maui.Controls;
using Syncfusion.Licensing;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Helpers;
using SolbeLio.Maui.CoreModule.Initializers;
using SolbeLio.Maui.CoreModule.Toolbox;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.PersistentStorage.Abstractions;
using ApiInfoAssignment = ApiService.Services.Assignments.ApiInfoAssignment;
using ITableOrderingLinkParser = BusinessLogic.Interfaces.ITableOrderingLinkParser;

namespace SolbeLio.Maui.CoreModule;

/// <summary>
/// The nine type parameters choose the concrete resource classes for a brand, and each needs a
/// parameterless constructor because InitializeAppResources creates one instance of each.
/// </summary>
public abstract class AppBase<TTextResources, TPngPaths, TSvgPaths, TAnimationPaths, TSvgLottiePaths, TExternalUrlResources, TStyles, TBrandColors, TAudioPaths> : NorratecApplicationBase
    where TTextResources : TextResources, new()
    where TPngPaths : PngPaths, new()
    where TSvgPaths : SvgPaths, new()
    where TAnimationPaths : AnimationPaths, new()
    where TSvgLottiePaths : ImageLottiePaths, new()
    where TExternalUrlResources : ExternalUrlResourcesBase, new()
    where TStyles : Styles, new()
    where TBrandColors : Colors, new()
    where TAudioPaths : AudioPaths, new()
{
    /// <summary>
    /// Holds subscriptions that last for the app's whole lifetime, such as the feature check, and
    /// releases them only in Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable = new();

    protected override string AppVersion => AppVersionHelper.GetAppVersion();

    /// <summary>
    /// Defaults to empty, so CheckFeatures returns at once unless a derived app overrides this; it
    /// is read during the base constructor.
    /// </summary>
    protected virtual IEnumerable<Feature> RequestedFeatures { get; } = [];

    private readonly IGeoLocationService _geoLocationService;
    private readonly IPushNotificationsHandler _pushNotificationHandler;
    private readonly SolbeLioMemberSubject _memberSubject;
    private readonly TableOrderingSubject _tableOrderingSubject;
    private readonly IGenericPopupService _genericPopupService;
    private readonly ApiInfoAssignment _apiInfoAssignment;
    private readonly ITableOrderingLinkParser _tableOrderingLinkParser;
    private readonly IMitarelDispatcher _dispatcher;

    /// <summary>
    /// Guards Dispose so its cleanup runs once even if Dispose is called again.
    /// </summary>
    private bool _isDisposed;
    /// <summary>
    /// Both nullable subscriptions are disposed and replaced on every start or resume, so at most
    /// one of each is active.
    /// </summary>
    private IDisposable? _pushNotificationTrackingClearSubscription;
    private IDisposable? _networkAccessChangedSubscription;

    protected AppBase(IAsyncHelper asyncHelper,
        IConnectivityChangedSubject connectivityChangedSubject,
        INavigationService navigationService,
        IShellNavigationService shellNavigationService,
        ICacheService cacheService,
        IPushNotificationsHandler pushNotificationsHandler,
        IMitarelLogger logger,
        ApplicationLifecycleSubject applicationLifecycleSubject)
        : base(asyncHelper,
            connectivityChangedSubject,
            navigationService,
            shellNavigationService,
            cacheService,
            pushNotificationsHandler,
            logger,
            applicationLifecycleSubject)
    {
        // Forces the light theme whatever the device setting is.
        UserAppTheme = AppTheme.Light;

        _pushNotificationHandler = pushNotificationsHandler;
        _geoLocationService = MitarelServiceProvider.Get<IGeoLocationService>();
        _memberSubject = MitarelServiceProvider.Get<SolbeLioMemberSubject>();
        _tableOrderingSubject = MitarelServiceProvider.Get<TableOrderingSubject>();
        _genericPopupService = MitarelServiceProvider.Get<IGenericPopupService>();
        _apiInfoAssignment = MitarelServiceProvider.Get<ApiInfoAssignment>();
        _tableOrderingLinkParser = MitarelServiceProvider.Get<ITableOrderingLinkParser>();
        _dispatcher = MitarelServiceProvider.Get<IMitarelDispatcher>();

        // Page mappings and static resources are set before the shell is initialized, so anything
        // the shell builds during initialization finds them already in place.
        PageMappingsInitializer.RegisterPageMappings(MitarelServiceProvider.Get<IPageResolver>());
        InitializeAppResources();

        InitializeShellNavigation<SolbeLioShell, SolbeLioShellViewModel>();
        CheckFeatures();
    }

    // IApplicationBase methods
    protected override void OnAppLinkRequestReceived(Uri uri)
    {
        // A link that fails to parse is ignored without notice; only a successful result is pushed
        // to subscribers of the table ordering subject.
        var result = _tableOrderingLinkParser.Parse(uri.AbsoluteUri);

        if (result.IsSuccess)
        {
            _tableOrderingSubject.OnNext(result.Data);
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        SubscribeToPushNotificationTrackingClear();
        _geoLocationService.StartObserveLocationPermissions();
        StartTrackingLostInternetAccess();
    }

    protected override void OnSleep()
    {
        base.OnSleep();
        // The push tracking subscription is left alive here; OnResume disposes and replaces it.
        _geoLocationService.StopObserveLocationPermissions();
        StopTrackingLostInternetAccess();
    }

    protected override void OnResume()
    {
        base.OnResume();
        SubscribeToPushNotificationTrackingClear();
        _geoLocationService.StartObserveLocationPermissions();
        StartTrackingLostInternetAccess();
    }

    // AppBase methods
    protected override void ComponentInitialization()
    {
        SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY");
    }

    protected static void InitializeAppResources()
    {
        // Each assignment replaces a static Current instance, so whichever closed AppBase type
        // runs last decides the resources for the whole process.
        TextResources.Current = new TTextResources();
        PngPaths.Current = new TPngPaths();
        SvgPaths.Current = new TSvgPaths();
        AnimationPaths.Current = new TAnimationPaths();
        ExternalUrlResourcesBase.Current = new TExternalUrlResources();
        ImageLottiePaths.Current = new TSvgLottiePaths();

        Colors.Current = new TBrandColors();
        Styles.Initialize(new TStyles());

        AudioPaths.Current = new TAudioPaths();
    }

    // Push notification methods
    private void SubscribeToPushNotificationTrackingClear()
    {
        // The old subscription is disposed before the login check, so a logged-out member ends
        // with no pending clear.
        _pushNotificationTrackingClearSubscription?.Dispose();

        if (!_memberSubject.Value.IsMemberLogged())
        {
            return;
        }

        // FirstAsync completes after the first value that is not None, so tracking is
        // cleared at most once per start or resume.
        _pushNotificationTrackingClearSubscription = _connectivityChangedSubject
            .FirstAsync(networkAccess => networkAccess != MitarelNetworkAccess.None)
            .SubscribeTask(async (_, _) => await ClearPushNotificationTrackingIfMemberLoggedAsync());
    }

    /// <summary>
    /// Login is checked again because the member may log out between subscribing and the network
    /// becoming available.
    /// </summary>
    private async Task ClearPushNotificationTrackingIfMemberLoggedAsync()
    {
        if (_memberSubject.Value.IsMemberLogged())
        {
            // CancellationToken.None means disposing the subscription cannot cancel a clear that
            // has already started.
            await _pushNotificationHandler.ClearPushNotificationTrackingAsync(_memberSubject.Value.Id, CancellationToken.None);
        }
    }

    // Feature methods
    private void CheckFeatures()
    {
        if (RequestedFeatures.IsNullOrEmpty())
        {
            return;
        }

        // Runs the API info check once, on the first Internet value, and keeps the subscription in
        // _disposable until the app is disposed.
        _connectivityChangedSubject
            .FirstAsync(networkAccess => networkAccess is MitarelNetworkAccess.Internet)
            .SubscribeTask((_, ct) => _apiInfoAssignment.CheckApiInfoAsync(RequestedFeatures, true, ct), default)
            .DisposeWith(_disposable);
    }

    private async Task OnNetworkAccessNoConnectionAsync()
    {
        // Throttle emits on a timer thread in Rx, so the popup is marshalled to the main thread
        // before it is shown.
        await _dispatcher.InvokeOnMainThreadAsync(() => _genericPopupService.ShowGenericPopupAsync(GenericPopupType.NoConnection));
    }

    private void StartTrackingLostInternetAccess()
    {
        _networkAccessChangedSubscription?.Dispose();

        // DistinctUntilChanged drops repeats, and Throttle forwards a value only after 1000 ms
        // with no change. For example, None followed by Internet within half a second emits only
        // Internet, which the filter drops, so no popup appears. None held for a full second shows
        // the popup.
        _networkAccessChangedSubscription = _connectivityChangedSubject
            .DistinctUntilChanged()
            .Throttle(TimeSpan.FromMilliseconds(1000))
            .Where(networkAccess => networkAccess != MitarelNetworkAccess.Internet)
            .SubscribeTask((_, _) => OnNetworkAccessNoConnectionAsync());
    }

    private void StopTrackingLostInternetAccess()
    {
        // The field is not cleared, but StartTrackingLostInternetAccess replaces it on the next
        // resume.
        _networkAccessChangedSubscription?.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            // Managed subscriptions are released only on an explicit dispose, while the base class
            // is always called.
            if (disposing)
            {
                _pushNotificationTrackingClearSubscription?.Dispose();
                _networkAccessChangedSubscription?.Dispose();
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        base.Dispose(disposing);
    }
}
