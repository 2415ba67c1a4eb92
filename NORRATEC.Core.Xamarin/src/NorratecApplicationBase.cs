/*
 * Provides an abstract Xamarin.Forms application base that builds its services from a provider
 * during construction and then reacts to start, resume and connectivity events. The constructor
 * runs component setup, initializes Fundamentals with the container type, resolves the async
 * helper and logger, starts logging, configurators and background workers, and then resolves the
 * remaining services. This order matters because the logging and configurator steps use
 * _asyncHelper and _logger. OnStart clears the cache, starts App Center, clears the badge,
 * subscribes to connectivity changes and applies the culture. Dispose releases the connectivity
 * subscription.
 */
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Logging;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.Badge;
using StrongInject;
using Xamarin.Essentials;
using Xamarin.Forms;
using ApiService.Core.Authentication.Abstraction;

namespace NORRATEC.Core.Xamarin
{
    /// <summary>
    /// TContainer must be a reference type with a parameterless constructor that can supply the
    /// dispatcher, logger and AsyncHelper; it is used only as the type argument to
    /// Fundamentals.Init.
    /// </summary>
    public abstract class NorratecApplicationBase<TContainer> : Application, IApplicationWakeUp, IDisposable
        where TContainer : class, IContainer<INorratecDispatcher>, IContainer<ILogger>, IContainer<AsyncHelper>, new()
    {
        #region Fields

        protected readonly AsyncHelper _asyncHelper;
        protected readonly IPopupService _popupService;
        protected readonly ConnectivityChangedSubject _connectivityChangedSubject;
        protected readonly ILogger _logger;
        protected readonly IPushNotificationsHandler _pushNotificationsHandler;
        /// <summary>
        /// Holds the connectivity subscription added in OnStart, so Dispose can release it.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private readonly INavigationService _navigationService;
        private readonly IShellNavigationService _shellNavigationService;
        private readonly ICacheService _cacheService;
        private readonly IAppSecrets _appSecrets;
        private bool _isDisposed;

        #endregion Fields

        #region Events

        /// <summary>
        /// Static, so handlers are shared across instances and receive a null sender on every
        /// resume.
        /// </summary>
        public static event EventHandler ApplicationResumed;

        #endregion Events

        #region Abstract Methods

        protected abstract void ComponentInitialization();

        #endregion Abstract Methods

        #region Properties

        /// <summary>
        /// Applied in OnStart through SetCulture; override to start the app in another culture.
        /// </summary>
        protected virtual CultureInfo DefaultCulture { get; } = new CultureInfo("en-AU");

        #endregion Properties

        #region Lifecycle

        protected NorratecApplicationBase(INorratecServiceProvider norratecServiceProvider, bool forceLogging = false)
        {
            // Runs before any derived constructor body, so overrides must not depend on state that
            // the derived constructor sets.
            ComponentInitialization();
            PreventLinkerFromStrippingCommonLocalizationReferences();
            Fundamentals.Init<TContainer>(norratecServiceProvider);
            // These two are resolved before the logging, configurator and worker steps below
            // because those steps call them.
            _asyncHelper = norratecServiceProvider.ResolveService<AsyncHelper>().Guard(nameof(_asyncHelper));
            _logger = norratecServiceProvider.ResolveService<ILogger>().Guard(nameof(_logger));
            ConfigureLogging(norratecServiceProvider, forceLogging);
            RunConfigurators(norratecServiceProvider);
            RunBackgroundWorkers(norratecServiceProvider);
            _pushNotificationsHandler = norratecServiceProvider.ResolveService<IPushNotificationsHandler>().Guard(nameof(_pushNotificationsHandler));
            _popupService = norratecServiceProvider.ResolveService<IPopupService>().Guard(nameof(_popupService));
            _navigationService = norratecServiceProvider.ResolveService<INavigationService>().Guard(nameof(_navigationService));
            _shellNavigationService = norratecServiceProvider.ResolveService<IShellNavigationService>().Guard(nameof(_shellNavigationService));
            _cacheService = norratecServiceProvider.ResolveService<ICacheService>().Guard(nameof(_cacheService));
            _appSecrets = norratecServiceProvider.ResolveService<IAppSecrets>().Guard(nameof(_appSecrets));
            _connectivityChangedSubject = norratecServiceProvider.ResolveService<ConnectivityChangedSubject>().Guard(nameof(_connectivityChangedSubject));
            _disposable = new CompositeDisposable();
        }

        #endregion Lifecycle

        #region Public

        public void InitializeNavigation<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            _navigationService.InitializeNavigation<TViewModel>();
        }

        /// <summary>
        /// When no parameter is passed, the view model is initialized with default(TParam).
        /// </summary>
        public void InitializeNavigation<TViewModel, TParam>(TParam initializeParameter = default)
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            _navigationService.InitializeNavigation<TViewModel, TParam>(initializeParameter);
        }

        /// <summary>
        /// Each call creates a new shell instance of TPage.
        /// </summary>
        public void InitializeShellNavigation<TPage>()
            where TPage : Shell, new()
        {
            _shellNavigationService.InitializeNavigation(new TPage());
        }

        /// <summary>
        /// Empty hook; OnResume calls it only on Android.
        /// </summary>
        public virtual void OnWakeUp()
        {
        }

        #endregion Public

        #region OverridenMethods

        protected override void OnStart()
        {
            // Reasons are combined with bitwise OR, so the first launch of a new build clears the
            // cache for both OnStart and NewVersionDetected in one call.
            var cacheClearOptions = ClearCacheReason.OnStart;
            if (VersionTracking.IsFirstLaunchForCurrentBuild)
            {
                cacheClearOptions |= ClearCacheReason.NewVersionDetected;
            }

            _cacheService.ClearCache(cacheClearOptions);

            base.OnStart();
            // One App Center start string carries both the iOS and Android keys.
            AppCenter.Start($"ios={_appSecrets.AppCenterIOSSecretKey};android={_appSecrets.AppCenterAndroidSecretKey}", typeof(Analytics), typeof(Crashes));
            CrossBadge.Current.ClearBadge();
            SubscribeToConnectivityChanged();
            SetCulture(DefaultCulture);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Raised before the badge is cleared and before OnWakeUp.
            ApplicationResumed?.Invoke(null, EventArgs.Empty);
            CrossBadge.Current.ClearBadge();

            if (Device.RuntimePlatform == Device.Android)
            {
                OnWakeUp();
            }
        }

        /// <summary>
        /// Default does nothing; each connectivity change calls this without waiting for the
        /// result.
        /// </summary>
        protected virtual async Task OnConnectivityChangedAsync(NorratecNetworkAccess networkAccess)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Not called by this class; a derived application must call it to set up push handling.
        /// </summary>
        protected void InitializePushNotifications()
        {
            _pushNotificationsHandler.Initialize();
        }
        #endregion OverridenMethods

        #region Private

        private void ConfigureLogging(INorratecServiceProvider norratecServiceProvider, bool forceLogging)
        {
            // With forceLogging set, the resolved configuration must be a LoggingConfiguration, or
            // the cast throws InvalidCastException.
            var loggingConfiguration = norratecServiceProvider.ResolveService<ILoggingConfiguration>().Guard(nameof(ILoggingConfiguration));
            if (forceLogging)
            {
                ((LoggingConfiguration)loggingConfiguration).IsLoggingEnabled = true;
            }

            if (loggingConfiguration.IsLoggingEnabled)
            {
                // Runs on the main thread because it may show a permission prompt; the constructor
                // does not wait for it.
                _asyncHelper.FireTaskAndForget(EnableLoggingAsync, AsyncMode.MainThread);
            }
        }

        private void RunConfigurators(INorratecServiceProvider norratecServiceProvider)
        {
            var configurators = norratecServiceProvider.ResolveServices<IConfigurator>();
            if (!configurators.IsNullOrEmpty())
            {
                // Higher priority runs first, and equal priorities keep their resolved order. For
                // example, priorities 1, 10 and 5 run as 10, 5, 1, each finishing before the next
                // starts.
                foreach (var configurator in configurators.OrderByDescending(configurator => configurator.Priority))
                {
                    configurator.Configure();
                }
            }

            var asyncConfigurators = norratecServiceProvider.ResolveServices<IAsyncConfigurator>();
            if (!asyncConfigurators.IsNullOrEmpty())
            {
                // Priority sets only the order in which the tasks are handed over; none is awaited
                // here, so construction continues before they finish.
                _asyncHelper.FireTasksAndForget(asyncConfigurators
                                               .OrderByDescending(configurator => configurator.Priority)
                                               .Select<IAsyncConfigurator, Func<Task>>(asyncConfigurator => asyncConfigurator.ConfigureAsync));
            }
        }

        private void RunBackgroundWorkers(INorratecServiceProvider norratecServiceProvider)
        {
            var backgroundWorkers = norratecServiceProvider.ResolveServices<IBackgroundWorker>();

            foreach (var backgroundWorker in backgroundWorkers)
            {
                // Each worker's Run is started without waiting, so workers keep running after the
                // constructor returns.
                _asyncHelper.FireAndForget(backgroundWorker.Run);
            }
        }

        private async Task EnableLoggingAsync()
        {
            // The startup message is logged only after the storage write permission check or
            // request completes.
            await RequestForStorageWritePermissionAsync();
            _logger.LogInfo("Application started");
        }

        private void SubscribeToConnectivityChanged()
        {
            // The handler does not wait for OnConnectivityChangedAsync, so a slow override does
            // not delay later notifications.
            var subscription = _connectivityChangedSubject.AsyncSubscribe(networkAccess => _asyncHelper.FireTaskAndForget(() => OnConnectivityChangedAsync(networkAccess)));
            _disposable.Add(subscription);
        }

        /// <summary>
        /// Creating each calendar keeps its type referenced so that the linker keeps it for culture
        /// formatting; the instances themselves are thrown away.
        /// </summary>
        private void PreventLinkerFromStrippingCommonLocalizationReferences()
        {
            new ChineseLunisolarCalendar();
            new HebrewCalendar();
            new HijriCalendar();
            new JapaneseCalendar();
            new JapaneseLunisolarCalendar();
            new KoreanCalendar();
            new KoreanLunisolarCalendar();
            new PersianCalendar();
            new TaiwanCalendar();
            new TaiwanLunisolarCalendar();
            new ThaiBuddhistCalendar();
            new UmAlQuraCalendar();
        }

        private static async Task RequestForStorageWritePermissionAsync()
        {
            // A request is made only when the permission is not already granted; its result is
            // ignored, so logging goes ahead either way.
            var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

            if (status != PermissionStatus.Granted)
            {
                await Permissions.RequestAsync<Permissions.StorageWrite>();
            }
        }

        private static void SetCulture(CultureInfo targetCultureInfo)
        {
            // Compares by name against the current UI culture. For example, with a device on en-US
            // and the default en-AU, both default thread cultures become en-AU; if the UI culture
            // is already en-AU, nothing changes.
            if (!string.Equals(CultureInfo.CurrentUICulture.Name, targetCultureInfo.Name))
            {
                CultureInfo.DefaultThreadCurrentCulture = targetCultureInfo;
                CultureInfo.DefaultThreadCurrentUICulture = targetCultureInfo;
            }
        }

        #endregion Private

        #region Disposable

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so the subscription is disposed only once.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Managed subscriptions are released only on an explicit Dispose call.
                _disposable?.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion Disposable
    }
}
