/*
 * Builds a dependency-injection container from the product's own classes, found by name in a fixed
 * list of assemblies. A few platform-facing interfaces are bound to small in-memory classes
 * defined here, registered after the scan. Network calls go through an ApiStack whose server
 * answers with the backend delegate the test passes in. The API's session is reached lazily
 * through the provider variable, which is assigned only once the container is built. Tests resolve
 * objects with Get, act on them, wait with UntilAsync, and dispose the app to release the
 * provider, the API stack and the temporary cache folder.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Reactive.Linq;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using ApiService.Services;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Utilities;
using MITAREL.PersistentStorage;
using MITAREL.PersistentStorage.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.CoreModule.Resources;
using SolbeLio.HomeModule.Enums;
using Tests.ApiService.Core;

namespace Tests.SolbeLio;

/// <summary>
/// The app's shared core put together as its modules do: every service, assignment, subject,
/// validator and view model of SolbeLio and of the layers below, each with the real classes it
/// asks for, over the API client of ApiStack pointed at a LocalHttpsServer that plays the
/// backend. Only what the phone or the UI supplies is stood in for: navigation, popups, toasts,
/// browser, Facebook, geolocation, the platform, analytics and the brand's settings.
/// </summary>
public sealed class SolbeLioApp : IDisposable
{
    /// <summary>
    /// A public concrete class whose name ends in any of these suffixes is registered by
    /// RegisterByConvention. The "ViewModel" suffix also selects the transient lifetime.
    /// </summary>
    private static readonly string[] ServiceSuffixes =
        ["Service", "BusinessLogic", "Assignment", "Subject", "ViewModel", "Validator", "Manager", "Helper", "Handler", "Parser", "Worker", "Processor", "Provider", "Cache"];

    /// <summary>
    /// Each app gets its own folder under the temp path, named with a new GUID, so apps running
    /// side by side never share a cache file. Dispose deletes it.
    /// </summary>
    private readonly string _cacheDirectory = Path.Combine(Path.GetTempPath(), "solbelio-tests-" + Guid.NewGuid().ToString("N"));

    public ApiStack Api { get; }
    public ServiceProvider Services { get; }
    /// <summary>
    /// Popups, Toasts and Settings are the very instances registered for IPopupService,
    /// INotificationToasterManager and ISolbeLioInstanceSettings. Tests read and change them
    /// directly, even after view models have been resolved, as RewardsTests does with
    /// IsRewardsEnabled.
    /// </summary>
    public PopupRecorder Popups { get; } = new();
    public ToastRecorder Toasts { get; } = new();
    public BrandSettings Settings { get; } = new();

    public SolbeLioApp(Func<LocalHttpsServer.Request, (int, string)> backend)
    {
        // The text resources are static, so the first app in the process installs a TestTexts
        // instance and every later app reuses it.
        TextResources.Current ??= new TestTexts();
        // Declared before ApiStack so the LazySession closure captures this variable. It is
        // assigned only at the end of the constructor, so the API must not reach the session
        // before then.
        ServiceProvider? provider = null;
        // The URL given here is replaced by the local server's URL through a with-copy wherever
        // appAuth is used.
        var appAuth = new AppAuth("https://127.0.0.1/api/", "app-key");
        // The session factory ignores its argument. The authenticator factory receives the stack
        // so it can use the stack's own server URL and auth manager.
        Api = new ApiStack(backend, _ => new LazySession(() => provider!.GetRequiredService<ISessionService>()),
            stack => [new TaskApiAuthenticator(appAuth with { ApiUrl = stack.Server.ApiUrl }, stack.AuthManager)]);

        var services = new ServiceCollection();
        // The convention scan runs first so that the explicit registrations below come after it.
        foreach (var assembly in new[]
                 {
                     typeof(global::SolbeLio.CoreModule.Services.SolbeLioMemberService).Assembly,
                     typeof(AuthService).Assembly,
                     typeof(global::BusinessLogic.Services.MemberBusinessLogic).Assembly,
                     typeof(global::NORRATEC.Services.SignWithAppleService).Assembly,
                     typeof(global::NORRATEC.Common.TableOrderingLinkParser).Assembly,
                     typeof(global::NORRATEC.Mvvm.Subjects.ApplicationLifecycleSubject).Assembly,
                     typeof(global::MITAREL.Common.Implementations.DeviceHelper).Assembly,
                 })
        {
            RegisterByConvention(services, assembly);
        }

        // One logger from the API stack is shared by the hand-built handlers and registered for
        // the whole app.
        var logger = Api.Logger;
        // Registered as a copy pointed at the local server, so services that read the app's API
        // URL and key call the same server as the request handler.
        services.AddSingleton<IAppAuthModel>(appAuth with { ApiUrl = Api.Server.ApiUrl });
        services.AddSingleton<IRequestHandler>(Api.RequestHandler);
        // Streams (downloaded files) are not asked for by the rules tested here.
        services.AddSingleton<IStreamRequestHandler>(new global::ApiService.Core.Handlers.StreamRequestHandler(new AsyncHelper(logger),
            new global::ApiService.Core.Handlers.NorratecSslCertificateErrorHandler(), logger,
            new global::MITAREL.Logging.Abstractions.LoggingConfiguration(new ForcedLogging()),
            new global::ApiService.Core.Factories.NorratecFlurlClientProvider(new global::ApiService.Core.Factories.NorratecFlurlClientCachingStrategyProvider(), new Flurl.Http.Configuration.FlurlClientCache()), []));
        // The request handler, auth manager, logger and connection helper are the API stack's own
        // objects, so container services and the stack share their state.
        services.AddSingleton<IAuthManager>(Api.AuthManager);
        services.AddSingleton<IMitarelLogger>(logger);
        services.AddSingleton<IMitarelInternetConnectionHelper>(Api.Connection);
        services.AddSingleton<IAsyncHelper>(new AsyncHelper(logger));
        services.AddSingleton<global::ApiService.Common.Interfaces.IServiceAssignmentSemaphoreProvider>(new global::ApiService.Common.Services.ServiceAssignmentSemaphoreProvider());
        // Registered as a factory, so the database file is created only when the cache is first
        // resolved. It always lands inside this app's own folder and is given a one-day TimeSpan.
        services.AddSingleton<ICacheService>(_ => new CacheService(Path.Combine(_cacheDirectory, "cache.db"), () => [], TimeSpan.FromDays(1)));
        // With Microsoft.Extensions.DependencyInjection the last registration of an interface is
        // what GetRequiredService returns. These lines therefore replace any scanned class that
        // implements the same interface.
        services.AddSingleton<IAppNavigationService>(new Navigation());
        services.AddSingleton<IPopupService>(Popups);
        services.AddSingleton<INotificationToasterManager>(Toasts);
        services.AddSingleton<ISolbeLioInstanceSettings>(Settings);
        services.AddSingleton<global::BusinessLogic.Interfaces.FutureOrdering.IFutureOrderingConfiguration>(new FutureOrdering());
        services.AddSingleton<IExternalBrowserService>(new Browser());
        services.AddSingleton<IFacebookLoginService>(new Facebook());
        services.AddSingleton<IGeoLocationService>(new Geolocation());
        services.AddSingleton<IPlatformService>(new Platform());
        services.AddSingleton<IMitarelAnalyticsService>(new Analytics());
        services.AddSingleton<IPushNotificationsHandler>(new Push());
        services.AddSingleton<ISolbeLioAccountChargeService>(new AccountChargePin());
        services.AddSingleton<IConnectivityChangedSubject>(new Connectivity());
        services.AddSingleton<IPlatformPayService>(new NoPlatformPay());
        services.AddSingleton<global::NORRATEC.Core.Payments.Abstraction.IPaymentMethodsManager>(new SavedCards());
        services.AddSingleton<global::NORRATEC.Mvvm.Interfaces.ISignWithAppleIosService>(new NoAppleSignIn());
        // The provider variable is filled here, which completes the link LazySession relies on.
        provider = services.BuildServiceProvider();
        Services = provider;
    }

    /// <summary>
    /// Throws if T is not registered. View models come out new on every call; other classes are
    /// shared within this app.
    /// </summary>
    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>
    /// The provider is disposed first, releasing the singletons it created, then the API stack,
    /// then the cache folder.
    /// </summary>
    public void Dispose()
    {
        Services.Dispose();
        Api.Dispose();
        // Deletes the folder recursively, but only if the cache was ever created.
        if (Directory.Exists(_cacheDirectory))
        {
            Directory.Delete(_cacheDirectory, true);
        }
    }

    /// <summary>
    /// Waits until the condition holds; the view models answer typing after their 500 ms quiet time.
    /// </summary>
    public static async Task UntilAsync(Func<bool> condition, int milliseconds = 5000)
    {
        // The condition is checked before any delay, so a condition that already holds returns at
        // once. Otherwise it polls every 20 ms. Waited counts delays rather than clock time: with
        // the default 5000 the assert fails after 250 polls, and the real wait can be longer.
        for (var waited = 0; !condition(); waited += 20)
        {
            Assert.True(waited < milliseconds, "timed out");
            await Task.Delay(20);
        }
    }

    /// <summary>
    /// A store as the API lists it, open all day today (no closing buffer) for ordering now with the
    /// one order type given, built into the app's location model as the location assignment does.
    /// </summary>
    public SolbeLioLocationModel OpenLocation(int locationNo, int orderTypeId, global::ApiService.DTO.Enums.OrderTypeCategory category)
    {
        // The store opens at midnight today and closes 24 hours later, so any time today falls
        // inside its hours.
        var today = new global::ApiService.DTO.Location.LocationOrderingTimeInfoModel
            { Date = DateTime.Today, DayOfWeek = DateTime.Today.DayOfWeek, OpeningTime = TimeSpan.Zero, ClosingTime = TimeSpan.FromDays(1) };
        // Built with the future-ordering configuration registered in the container, which is the
        // FutureOrdering class below.
        return new SolbeLioLocationModel(new global::ApiService.DTO.Location.OnlineOrderingLocationModel
        {
            LocationNo = locationNo,
            LocationFriendlyName = $"Store {locationNo}",
            TimeZoneId = TimeZoneInfo.Local.Id,
            OnlineOrderingStatus = global::ApiService.DTO.Enums.OnlineOrderingStatus.Available,
            OrderingTimeInfo = [today],
            AvailablePickupTimes = new global::ApiService.DTO.OnlineOrder.AvailablePickupTimeSchemaModel { NextTickInMinutes = 15 },
            OrderTypes = [new global::ApiService.DTO.OnlineOrder.TerminalLocationOrderTypeModel { Id = orderTypeId, TypeDescription = category.ToString(), Category = category }]
        }, Get<global::BusinessLogic.Interfaces.FutureOrdering.IFutureOrderingConfiguration>());
    }

    /// <summary>
    /// A member registered online with e-mail and mobile validated, as the member service makes
    /// it from the API's member data, put in the member subject as signing in does.
    /// </summary>
    public SolbeLioMember SignIn(decimal walletBalance = 0m)
    {
        // A member with user id 77, both e-mail and mobile validated and registered online,
        // attached to a loyalty app with default settings.
        var member = new SolbeLioMember(new global::ApiService.DTO.Member.MemberAuthData
            {
                UserId = 77, MemberName = "Ann", MemberSurname = "Smith", Email = "ann@example.com", CardNumber = "7001",
                IsEmailValidated = true, IsMobileValidated = true, IsOnlineRegistered = true
            }, global::ApiService.Core.Authentication.Enums.UserType.TaskMember,
            new SolbeLioLoyaltyAppModel(new global::ApiService.DTO.LoyaltyApp.LoyaltyAppModel { Id = 1, AppSettings = new() }));
        // The wallet balance defaults to zero unless the caller passes one.
        member.UpdateWalletBalance(new SolbeLioMemberWalletBalance(walletBalance));
        // The member subject is a singleton, so every service and view model in this app that
        // observes it receives this member.
        Get<global::SolbeLio.CoreModule.Subjects.SolbeLioMemberSubject>().OnNext(member);
        return member;
    }

    /// <summary>A product from a store's menu with its recipe, as the product service builds it.</summary>
    public static global::SolbeLio.OrderingModule.Models.Product.SolbeLioProduct Product(long productId, string name, decimal price)
        => new([new global::ApiService.DTO.Product.ProductRecipeModel { ProductId = productId, Plu = 100 + productId, ProductName = name, Price = price, ProductSizeOptions = [] }],
            new global::SolbeLio.OrderingModule.Models.OnlineMenu.SolbeLioOnlineMenuItemModel(new global::ApiService.DTO.OnlineMenu.OnlineMenuProductResponseModel
                { Id = (int)productId, ProductId = productId, Plu = 100 + productId, DisplayName = name, Price = price, MaxQty = 10 }));

    /// <summary>
    /// Each service class is registered once, as itself and as every interface of the product's own
    /// that it implements; view models are made anew on each request, as pages and popups are.
    /// </summary>
    private static void RegisterByConvention(IServiceCollection services, Assembly assembly)
    {
        // Requires a public, concrete, non-generic class with at least one public constructor,
        // since GetConstructors returns only public ones. SolbeLioCurrentOrder is named explicitly
        // because it matches no suffix.
        foreach (var type in assembly.GetTypes().Where(type => type is { IsClass: true, IsAbstract: false, IsPublic: true, IsGenericTypeDefinition: false }
                     && (ServiceSuffixes.Any(type.Name.EndsWith) || type.Name == "SolbeLioCurrentOrder")
                     && type.GetConstructors().Length > 0))
        {
            var lifetime = type.Name.EndsWith("ViewModel") ? ServiceLifetime.Transient : ServiceLifetime.Singleton;
            // Each class is registered once under its own type; the interface registrations below
            // point back to this one.
            services.Add(new ServiceDescriptor(type, type, lifetime));
            // Only non-generic interfaces outside any namespace starting with "System" are
            // registered; interfaces with no namespace are skipped.
            foreach (var contract in type.GetInterfaces().Where(contract => contract.Namespace is { } name
                         && !name.StartsWith("System") && !contract.IsGenericType))
            {
                // Each interface resolves through the class registration, so a singleton is one
                // object behind all its interfaces. When two scanned classes implement the same
                // interface, both are added and the one registered later is returned.
                services.Add(new ServiceDescriptor(contract, sp => sp.GetRequiredService(type), lifetime));
            }
        }
    }

    /// <summary>
    /// Forces logging on in the configuration given to the hand-built stream handler.
    /// </summary>
    private sealed class ForcedLogging : global::MITAREL.Logging.Abstractions.Interfaces.IForcedLoggingConfig
    {
        public bool ForceLogging => true;
    }

    /// <summary>
    /// A record so the with-expressions above can copy it with a different ApiUrl.
    /// </summary>
    private sealed record AppAuth(string ApiUrl, string ApiKey) : IAppAuthModel;

    /// <summary>The app's session service, looked up when the API first asks for it.</summary>
    private sealed class LazySession(Func<ISessionService> session) : ISessionService
    {
        public string RefreshTokenPath => session().RefreshTokenPath;
        public Task<bool> HandleSessionExpiredAsync() => session().HandleSessionExpiredAsync();
        public Task<bool> HandleUnauthorizedAsync() => session().HandleUnauthorizedAsync();
    }

    /// <summary>Popups are not drawn: each one asked for is kept, and its result is the one the test set for its view model.</summary>
    public sealed class PopupRecorder : IPopupService
    {
        /// <summary>
        /// A thread-safe queue of every popup requested, with its view model type and parameter, in
        /// the order requested.
        /// </summary>
        public ConcurrentQueue<(Type ViewModel, object? Parameter)> Shown { get; } = new();
        /// <summary>
        /// A plain dictionary keyed by view model type. Tests fill it before the popup is shown.
        /// </summary>
        public Dictionary<Type, object?> Results { get; } = new();

        private Task<TOutput> Show<TViewModel, TOutput>(object? parameter)
        {
            Shown.Enqueue((typeof(TViewModel), parameter));
            // The stored result is used only if it is of type TOutput. Otherwise the default is
            // returned, such as null for a reference type or false for bool.
            return Task.FromResult(Results.TryGetValue(typeof(TViewModel), out var result) && result is TOutput output ? output : default!);
        }

        /// <summary>
        /// The overloads without an output record the popup with object as the result type, so no
        /// result is read for them.
        /// </summary>
        public Task ShowPopupAsync<TViewModel>() where TViewModel : class, INorratecCommonPopupViewModel => Show<TViewModel, object>(null);
        public Task ShowPopupAsync<TViewModel, TParam>(TParam initializeParameter = default!) where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam> => Show<TViewModel, object>(initializeParameter);
        public Task<TOutput> ShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default!) where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam> => Show<TViewModel, TOutput>(initializeParameter);
        public Task<TOutput> ShowPopupAsync<TViewModel, TOutput>() where TViewModel : class, INorratecCommonPopupViewModel => Show<TViewModel, TOutput>(null);
        /// <summary>
        /// The begin overloads record nothing until the returned function is invoked. The
        /// cancellation token and flag are ignored.
        /// </summary>
        public Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TParam, TOutput>(TParam initializeParameter = default!, CancellationToken cancellationToken = default, bool cancelResultTask = true) where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
            => Task.FromResult<Func<Task<TOutput>>>(() => Show<TViewModel, TOutput>(initializeParameter));
        public Task<Func<Task<TOutput>>> BeginShowPopupAsync<TViewModel, TOutput>(CancellationToken cancellationToken = default, bool cancelResultTask = true) where TViewModel : class, INorratecCommonPopupViewModel
            => Task.FromResult<Func<Task<TOutput>>>(() => Show<TViewModel, TOutput>(null));
        /// <summary>
        /// Closing does nothing, since nothing is drawn.
        /// </summary>
        public Task ClosePopupAsync<TViewModel>(bool animate = true) where TViewModel : class, INorratecCommonPopupViewModel => Task.CompletedTask;
        public Task CloseAllPopupsAsync(bool animate = true) => Task.CompletedTask;
        public void PreloadPopup<T>() where T : class, IViewModelBase { }
    }

    public sealed class ToastRecorder : INotificationToasterManager
    {
        /// <summary>
        /// Keeps only the state and title of each notification; the description and type are
        /// dropped.
        /// </summary>
        public ConcurrentQueue<(ToasterState State, string Title)> Shown { get; } = new();

        public Task ShowNotificationAsync(ToasterState state, string messageTitle, string? messageDescription = null, NotificationToasterType? type = default)
        {
            Shown.Enqueue((state, messageTitle));
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Every navigation completes at once and leaves no record.
    /// </summary>
    private sealed class Navigation : IAppNavigationService
    {
        public Task NavigateToAsync<TViewModel, TParam>(TParam initializeParameter, string? customRoute = null) where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam> => Task.CompletedTask;
        public Task NavigateToAsync<TViewModel>(string? customRoute = null) where TViewModel : class, IShellViewModelBase => Task.CompletedTask;
        public Task NavigateToAndClearAsync<TViewModel>(string? customRoute = null) where TViewModel : class, IShellViewModelBase => Task.CompletedTask;
        public Task GoBackAsync(string customRoute) => Task.CompletedTask;
        public Task GoBackAsync() => Task.CompletedTask;
        public Task NavigateByPageAsync<TViewModel>() where TViewModel : class, IViewModelBase => Task.CompletedTask;
        public Task NavigateByPageAsync<TViewModel, TParam>(TParam initializeParameter) where TViewModel : class, IViewModelBase, IInitializeWith<TParam> => Task.CompletedTask;
        public Task ClearStackAsync() => Task.CompletedTask;
    }

    /// <summary>The settings a brand gives; the tests change the few their rules read.</summary>
    public sealed class BrandSettings : ISolbeLioInstanceSettings
    {
        /// <summary>
        /// Only MinimumMemberAge, IsBirthdayRequired and IsRewardsEnabled can be changed. Every
        /// other setting returns a fixed value.
        /// </summary>
        public int? MinimumMemberAge { get; set; } = 16;
        public bool IsBirthdayRequired { get; set; } = true;
        public double DefaultMapLatitude => -33.87;
        public double DefaultMapLongitude => 151.21;
        public bool IsSignWithAppleEnabled => false;
        public string SaleNameStringFormat => "{0}";
        public bool AreOffersEnabled => false;
        public bool ShouldProductsShowAverageDailyIntake => false;
        public bool ShouldProductsAllowSpecialInstructions => true;
        public bool ShowPointsAccountBalance => true;
        public bool ShowPointsAccountBalanceOnMemberCard => true;
        public bool IsAccountChargeEnabled => false;
        public bool IsWalletEnabled => true;
        public bool IsPayPalEnabled => false;
        public bool IsBankTransferEnabled => false;
        public bool DoesWeekStartAtMonday => true;
        public TimeSpan DelayToShowOrderFeedback => TimeSpan.Zero;
        public bool IsLocationDescriptionVisible => true;
        public TipToSkipConfig TipToSkipConfig => new(1m, 10m, TimeSpan.FromMinutes(10));
        public bool IsMetricSystem => true;
        public bool IsRewardsEnabled { get; set; } = true;
        public string CurrencyCode => "AUD";
        public bool IsContactUsEnabled => true;
        public bool DisplayTaxForPlatformPay => false;
        public TipConfig TipConfig => new([1m, 2m], false, TipType.Amount);
        public bool IsToSeatOrderingEnabled => true;
        public bool HideOrderTracker => false;
        public bool IsUsingStepProgressBar => false;
        public bool HideVirtualBrandsOnDashboard => false;
        public MemberBarcodeFormat MemberBarcodeFormat => default;
        public AccountTopUpConfig AccountTopUpConfig => new([10m, 20m], 5m, 500m, 1000m);
        public string StoreCountryIso2Code => "AU";
        public global::ApiService.DTO.Enums.AddressProviderType SupportedAddressProvider => default;
        public bool HomePageOrderNowButtonVisible => true;
        public int RegionSearchRadius => 10;
        public IReadOnlyList<HomePageGuestSection> HomePageGuestSectionsOrder => [];
        public IReadOnlyList<HomePageMemberSection> HomePageMemberSectionsOrder => [];
        public bool HideSoldOutItems => false;
    }

    /// <summary>
    /// Fixed buffers and intervals, used by the services and by OpenLocation.
    /// </summary>
    private sealed class FutureOrdering : global::BusinessLogic.Interfaces.FutureOrdering.IFutureOrderingConfiguration
    {
        public TimeSpan StartBuffer => TimeSpan.FromMinutes(15);
        public TimeSpan EndBuffer => TimeSpan.FromMinutes(15);
        public TimeSpan OrderingTimeDuration => TimeSpan.FromDays(7);
        public uint Interval => 15;
        public uint DelayFirstTickAfterAsapInMinutes => 15;
        public TimeSpan OrderTimeout => TimeSpan.FromMinutes(30);
        public TimeSpan OrderAheadBuffer => TimeSpan.FromMinutes(20);
    }

    private sealed class Browser : IExternalBrowserService
    {
        public Task OpenAsync(string url, System.Drawing.Color? controlColor = null) => Task.CompletedTask;
    }

    /// <summary>No Facebook app on this machine: signing in is not offered and is cancelled.</summary>
    private sealed class Facebook : IFacebookLoginService
    {
        /// <summary>
        /// Reports that sign-in is unavailable, and any sign-in attempt returns a Canceled status.
        /// </summary>
        public Task<bool> CanSignInAsync(CancellationToken cancellationToken) => Task.FromResult(false);
        public bool IsSignedIn() => false;
        public void SignOut() { }
        public Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken) => Task.FromResult(new FacebookLoginResult(NorratecFacebookActionStatus.Canceled));
    }

    /// <summary>A phone without location permission.</summary>
    private sealed class Geolocation : IGeoLocationService
    {
        public bool IsTrackingDevicePosition => false;
        public bool IsGeolocationEnabled => false;
        /// <summary>
        /// The permission observable emits one GeolocationInfo and completes. The position
        /// observable never emits, so no location ever arrives.
        /// </summary>
        public IObservable<GeolocationInfo> LocationPermissionGrantedObservable => Observable.Return(new GeolocationInfo(true, false, false));
        public IObservable<NorratecPosition?> PositionChangedObservable => Observable.Never<NorratecPosition?>();
        public IObservable<NorratecPosition?> ObserveCurrentLocation() => PositionChangedObservable;
        public Task<bool> HasGeolocationPermissionsAsync() => Task.FromResult(false);
        public Task<bool> RequestForLocationPermissionAsync() => Task.FromResult(false);
        public IObservable<GeolocationInfo> ObserveLocationPermissions() => LocationPermissionGrantedObservable;
        public void StartObserveLocationPermissions() { }
        public void StopObserveLocationPermissions() { }
    }

    private sealed class Platform : IPlatformService
    {
        public RuntimePlatformType RuntimePlatform => RuntimePlatformType.Android;
        public bool IsFirstLaunchEver => false;
        public string CurrentVersion => "1.0.0";
        public Task ComposeEmailAsync(string emailAddress) => Task.CompletedTask;
        public void MakePhoneCall(string phoneNumber) { }
        /// <summary>
        /// The timer is never started, so its callback is never called.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) { }
        public void ShowApplicationSystemSettingsUI() { }
    }

    private sealed class Analytics : IMitarelAnalyticsService
    {
        public void SetUserId(long id) { }
        public void ClearUserId() { }
        public void LogEvent(MitarelAnalyticsEventBase mitarelEvent) { }
    }

    /// <summary>A phone on which push notifications were never set up.</summary>
    private sealed class Push : IPushNotificationsHandler
    {
        public event EventHandler<global::NORRATEC.Mvvm.Interfaces.NorratecEventArgs.PushNotificationReceivedArgs>? PushNotificationReceived { add { } remove { } }
        public event EventHandler<global::NORRATEC.Mvvm.Interfaces.NorratecEventArgs.PushNotificationTappedArgs>? PushNotificationTapped { add { } remove { } }
        public bool IsInitialized => false;
        public void Initialize() { }
        public Task RegisterForPushNotificationsAsync(long? memberId) => Task.CompletedTask;
        public Task UnregisterFromPushNotificationsAsync() => Task.CompletedTask;
        public void HandleReceivedPushNotification(IPushNotification pushNotification) { }
        public Task HandleEnabledRemoteNotificationsAsync(object deviceToken) => Task.CompletedTask;
        public void OnRemoteNotificationReceived(global::NORRATEC.Mvvm.Interfaces.NorratecEventArgs.PushNotificationReceivedArgs args) { }
        public void OnRemoteNotificationTapped(global::NORRATEC.Mvvm.Interfaces.NorratecEventArgs.PushNotificationTappedArgs args) { }
        public Task<bool> RequestAuthorizationAsync() => Task.FromResult(false);
        public Task<bool> ArePushNotificationsEnabledAsync() => Task.FromResult(false);
        public Task<global::NORRATEC.Mvvm.Interfaces.Enums.PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync() => Task.FromResult(default(global::NORRATEC.Mvvm.Interfaces.Enums.PushNotificationAuthorizationStatus));
        public Task ClearPushNotificationTrackingAsync(long memberId, CancellationToken cancellationToken) => Task.CompletedTask;
    }

    /// <summary>The account charge PIN, kept in memory as the phone keeps it in secure storage.</summary>
    private sealed class AccountChargePin : ISolbeLioAccountChargeService
    {
        /// <summary>
        /// A PIN can be set only while none is set. TrySetPin returns false until RemovePin clears
        /// the stored one.
        /// </summary>
        public bool IsPinSet => Pin is not null;
        public string? Pin { get; private set; }
        public bool TrySetPin(string pin) { if (IsPinSet) return false; Pin = pin; return true; }
        public void RemovePin() => Pin = null;
    }

    /// <summary>An Android phone: sign-in with Apple is not available.</summary>
    private sealed class NoAppleSignIn : global::NORRATEC.Mvvm.Interfaces.ISignWithAppleIosService
    {
        public bool IsAvailable => false;
        public Task<global::NORRATEC.Mvvm.Interfaces.Models.AppleAccount> SignWithAppleAsync() => Task.FromResult(default(global::NORRATEC.Mvvm.Interfaces.Models.AppleAccount));
        public Task<global::NORRATEC.Mvvm.Interfaces.Enums.SignWithAppleCredentialState> GetCredentialStateAsync(string userId) => Task.FromResult(global::NORRATEC.Mvvm.Interfaces.Enums.SignWithAppleCredentialState.NotFound);
    }

    /// <summary>The phone is online.</summary>
    private sealed class Connectivity : global::MITAREL.Common.Subjects.ConnectivityChangedSubject
    {
        /// <summary>
        /// Publishes Internet access as soon as it is constructed.
        /// </summary>
        public Connectivity() => OnNext(global::MITAREL.Common.Abstractions.Enums.MitarelNetworkAccess.Internet);
    }

    /// <summary>The saved cards, kept in memory as the phone keeps them in secure storage.</summary>
    private sealed class SavedCards : global::NORRATEC.Core.Payments.Abstraction.IPaymentMethodsManager
    {
        private List<global::ApiService.Core.Authentication.PaymentData> _cards = [];
        /// <summary>
        /// Hands out a copy of the list, so callers cannot change the stored cards through it.
        /// </summary>
        public Task<IEnumerable<global::ApiService.Core.Authentication.PaymentData>> GetPaymentMethodsAsync() => Task.FromResult<IEnumerable<global::ApiService.Core.Authentication.PaymentData>>(_cards.ToList());
        public Task SetPaymentMethodToRecentlyUsedAsync(long cardId)
        {
            // Copies every card, marking only the one with this id as recently used. OrderBy puts
            // false before true, so that card ends up last.
            _cards = _cards.Select(card => global::ApiService.Core.Extensions.PaymentDataExtensions.CopyWith(card, recentlyUsed: card.CardId == cardId)).OrderBy(card => card.RecentlyUsed).ToList();
            return Task.CompletedTask;
        }
        /// <summary>
        /// The given cards become the whole stored list, replacing any held before.
        /// </summary>
        public Task ReplacePaymentMethodsWithAsync(IEnumerable<global::ApiService.Core.Authentication.PaymentData> paymentMethods) { _cards = paymentMethods.ToList(); return Task.CompletedTask; }
        public Task AddPaymentMethodAsync(global::ApiService.Core.Authentication.PaymentData paymentData) { _cards.Add(paymentData); return Task.CompletedTask; }
        public Task RemovePaymentMethodAsync(long id) { _cards.RemoveAll(card => card.CardId == id); return Task.CompletedTask; }
        public void ClearPaymentMethods() => _cards.Clear();
    }

    /// <summary>No Google Pay on this phone: it cannot pay, and a payment asked for is cancelled.</summary>
    private sealed class NoPlatformPay : IPlatformPayService
    {
        /// <summary>
        /// No payment token is produced, and CanMakePaymentAsync reports false.
        /// </summary>
        public Task<global::NORRATEC.Interfaces.Models.PlatformPay.PlatformPaymentToken?> GetPlatformPaymentTokenAsync(global::NORRATEC.Interfaces.Models.PlatformPay.PlatformPaymentPurchaseRequest paymentPurchaseRequest)
            => Task.FromResult<global::NORRATEC.Interfaces.Models.PlatformPay.PlatformPaymentToken?>(null);
        public Task<bool> CanMakePaymentAsync() => Task.FromResult(false);
    }

    /// <summary>
    /// Derives from TextResources without overriding anything, so the texts come from the base
    /// class.
    /// </summary>
    private sealed class TestTexts : TextResources;
}
