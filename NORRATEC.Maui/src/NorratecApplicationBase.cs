using System.Globalization;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.BaseObjects;
using NORRATEC.Mvvm.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Logging;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace NORRATEC.Maui;

/// <summary>
/// The application base of the apps: runs the container's configurators and background workers,
/// clears the caches on start (all of them when the app's version changed), tells the lifecycle
/// subject about start, sleep and resume, and sets up shell navigation.
/// </summary>
public abstract class NorratecApplicationBase : Application, IDisposable
{
    private const string LastAppVersionKey = "NorratecLastAppVersion";

    protected readonly IAsyncHelper _asyncHelper;
    protected readonly IConnectivityChangedSubject _connectivityChangedSubject;
    protected readonly IPushNotificationsHandler _pushNotificationsHandler;
    protected readonly IMitarelLogger _logger;
    private readonly INavigationService _navigationService;
    private readonly IShellNavigationService _shellNavigationService;
    private readonly ICacheService _cacheService;
    private readonly ApplicationLifecycleSubject _applicationLifecycleSubject;

    protected NorratecApplicationBase(
        IAsyncHelper asyncHelper,
        IConnectivityChangedSubject connectivityChangedSubject,
        INavigationService navigationService,
        IShellNavigationService shellNavigationService,
        ICacheService cacheService,
        IPushNotificationsHandler pushNotificationsHandler,
        IMitarelLogger logger,
        ApplicationLifecycleSubject applicationLifecycleSubject)
    {
        _asyncHelper = asyncHelper;
        _connectivityChangedSubject = connectivityChangedSubject;
        _navigationService = navigationService;
        _shellNavigationService = shellNavigationService;
        _cacheService = cacheService;
        _pushNotificationsHandler = pushNotificationsHandler;
        _logger = logger;
        _applicationLifecycleSubject = applicationLifecycleSubject;

        // Code without a constructor (static helpers, attached properties) logs to the app's logger.
        MitarelStaticLogger.Logger = logger;

        // Runs before any service of the app is used, as licences and platform set-up need to.
        ComponentInitialization();
        RunConfigurators();
        RunBackgroundWorkers();
    }

    /// <summary>
    /// The app's version; when it differs from the one of the last start, every cache is cleared.
    /// </summary>
    protected virtual string AppVersion => AppInfo.Current.VersionString;

    /// <summary>
    /// Applied on start; override to change the culture.
    /// </summary>
    protected virtual CultureInfo DefaultCulture { get; } = new("en-AU");

    /// <summary>
    /// Set-up that has to run before the app's services are used (licences, platform libraries).
    /// </summary>
    protected abstract void ComponentInitialization();

    /// <summary>
    /// Shows the shell: its view model is created with it (a <see cref="NorratecShell{TViewModel}"/>).
    /// </summary>
    protected void InitializeShellNavigation<TShell, TShellViewModel>()
        where TShell : NorratecShell<TShellViewModel>, new()
        where TShellViewModel : class, IShellViewModelBase
    {
        _shellNavigationService.InitializeNavigation(new TShell());
    }

    /// <summary>
    /// Shows the page of the view model in a navigation stack, for apps without a shell.
    /// </summary>
    protected void InitializeNavigation<TViewModel>()
        where TViewModel : class, IViewModelBase
    {
        _navigationService.InitializeNavigation<TViewModel>();
    }

    protected void InitializePushNotifications()
    {
        _pushNotificationsHandler.Initialize();
    }

    protected override void OnStart()
    {
        base.OnStart();

        ClearCacheOnStart();
        SetCulture(DefaultCulture);
        _applicationLifecycleSubject.OnNext(ApplicationLifecycle.Started);
    }

    protected override void OnSleep()
    {
        base.OnSleep();

        _applicationLifecycleSubject.OnNext(ApplicationLifecycle.Sleep);
    }

    protected override void OnResume()
    {
        base.OnResume();

        _applicationLifecycleSubject.OnNext(ApplicationLifecycle.Resumed);
    }

    private void ClearCacheOnStart()
    {
        var reasons = ClearCacheReason.OnStart;
        var lastAppVersion = Preferences.Default.Get<string?>(LastAppVersionKey, null);
        if (lastAppVersion != AppVersion)
        {
            // The reasons combine as flags: a new version clears what a start clears and more.
            reasons |= ClearCacheReason.NewVersionDetected;
            Preferences.Default.Set(LastAppVersionKey, AppVersion);
        }

        _cacheService.ClearCache(reasons);
    }

    /// <summary>
    /// Higher priority first; the asynchronous ones start after all others have run and are not
    /// awaited.
    /// </summary>
    private void RunConfigurators()
    {
        var container = MitarelServiceProvider.ServiceContainer;

        foreach (var configurator in container.ResolveServicesOrEmpty<IConfigurator>().OrderByDescending(configurator => configurator.Priority))
        {
            configurator.Configure();
        }

        _asyncHelper.FireTasksAndForget(container.ResolveServicesOrEmpty<IAsyncConfigurator>()
            .OrderByDescending(configurator => configurator.Priority)
            .Select<IAsyncConfigurator, Func<Task>>(configurator => configurator.ConfigureAsync)
            .ToList());
    }

    private void RunBackgroundWorkers()
    {
        foreach (var backgroundWorker in MitarelServiceProvider.ServiceContainer.ResolveServicesOrEmpty<IBackgroundWorker>())
        {
            _asyncHelper.FireAndForget(backgroundWorker.Run);
        }
    }

    private static void SetCulture(CultureInfo culture)
    {
        if (CultureInfo.CurrentUICulture.Name != culture.Name)
        {
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }

    /// <summary>
    /// Derived apps release their subscriptions here and call the base, which unhooks the static
    /// logger from this app's logger.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && ReferenceEquals(MitarelStaticLogger.Logger, _logger))
        {
            MitarelStaticLogger.Logger = null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
