/*
 * Declares the StrongInject module that wires Xamarin.Forms services into the app container,
 * through attribute registrations, static plugin instances and factories that fetch platform
 * implementations from DependencyService. Most registrations use Scope.SingleInstance, so the
 * container builds one object and hands it to every dependent. PopupService, FacebookLoginService,
 * ExternalBrowserService, PlatformService and ShareService have no scope, so they are rebuilt for
 * each resolution. Where one registration lists several interfaces, as SettingsManager does with
 * ISettingsManager and IThemeSettings, each of those interfaces resolves to that same single
 * object. StatusBarStyleAdjusterWorker is exposed only as IBackgroundWorker.
 */
using ApiService.Core.Interfaces;
using NORRATEC.Common;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.Services;
using NORRATEC.Services.Xamarin;
using NORRATEC.Core.Auth;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.Xamarin.Payments;
using NORRATEC.Core.Xamarin.Persistence;
using NORRATEC.Core.Xamarin.Settings;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Extensions.Xamarin.Helpers;
using NORRATEC.Extensions.Xamarin.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Services.Xamarin.Helpers;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.Implementations;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using StrongInject;
using Xamarin.Forms;
using CacheService.Abstraction;
using NORRATEC.Core.Xamarin.PushNotifications;
using NORRATEC.Services.Xamarin.BackgroundWorkers;
using NORRATEC.Services.Xamarin.Subjects;

namespace NORRATEC.Framework.Forms
{
    // No scope given, so StrongInject creates a new NorratecDispatcher for each resolution.
    [Register(typeof(NorratecDispatcher), typeof(INorratecDispatcher))]
    #region Unique services
    [Register(typeof(RouteService), Scope.SingleInstance, typeof(IRouteService))]
    [Register(typeof(PlatformInfoService), Scope.SingleInstance, typeof(IPlatformInfoService))]
    [Register(typeof(ShellNavigationService), Scope.SingleInstance, typeof(IShellNavigationService))]
    [Register(typeof(ViewModelService), Scope.SingleInstance, typeof(IViewModelService))]
    [Register(typeof(NavigationService), Scope.SingleInstance, typeof(INavigationService))]
    [Register(typeof(PopupService), typeof(IPopupService))]

    // singleton for using in all service libraries
    [Register(typeof(PopupSemaphoresProvider), Scope.SingleInstance)]
    [Register(typeof(GeoLocationService), Scope.SingleInstance, typeof(IGeoLocationService))]
    [Register(typeof(AuthManager), Scope.SingleInstance, typeof(IAuthManager))]

    // singleton for using in service libraries (if used non singleton instance of ApplicationFinder requests we won't have common pool for applications)
    [Register(typeof(PaymentMethodsManager), Scope.SingleInstance, typeof(IPaymentMethodsManager))]

    // singleton because should exist only one SettingsManager instance per application
    [Register(typeof(SettingsManager), Scope.SingleInstance, typeof(ISettingsManager), typeof(IThemeSettings))]

    // singleton because of db file lock
    [Register(typeof(LocalFileService), Scope.SingleInstance, typeof(IDatabaseFilePathResolver), typeof(ILocalFileService))]
    
    [Register(typeof(XamarinConnectivityChangedSubject), Scope.SingleInstance, typeof(ConnectivityChangedSubject))]
    [Register(typeof(BiometricAuthenticationFinishedSubject), Scope.SingleInstance)]
    
    [Register(typeof(FacebookLoginService), typeof(IFacebookLoginService))]
    [Register(typeof(ExternalBrowserService), typeof(IExternalBrowserService))]
    [Register(typeof(PushNotificationsHandlerXamarin), Scope.SingleInstance, typeof(IPushNotificationsHandler))]
    [Register(typeof(BiometricAuthenticationManager), Scope.SingleInstance, typeof(IBiometricAuthenticationManager))]
    [Register(typeof(ConnectivityInfoProvider), Scope.SingleInstance, typeof(IConnectivityInfoProvider))]

    #endregion
    #region DependencyServices
    [Register(typeof(PlatformService), typeof(IPlatformService))]
    #endregion
    // background service for work with native statusbar
    [Register(typeof(StatusBarStyleAdjusterWorker), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(ShareService), typeof(IShareService))]
    [Register(typeof(NorratecSecureStorage), Scope.SingleInstance, typeof(ISecureStorage))]
    public class NorratecFrameworkFormsModule : NorratecFrameworkCommonModule
    {
        // Offers the Rg.Plugins.Popup PopupNavigation.Instance to the container as
        // IPopupNavigation. StrongInject reads this property instead of constructing a type, so
        // dependents receive the plugin's own shared object.
        [Instance]
        public static IPopupNavigation PopupNavigationInstance
            => PopupNavigation.Instance;

        // Supplies CrossGeolocator.Current as IGeolocator, so dependents get the plugin's platform
        // geolocator rather than an instance the container creates.
        [Instance]
        public static IGeolocator GeolocatorInstance 
            => CrossGeolocator.Current;
        
    #region DependencyServices

        // Each factory below asks Xamarin.Forms DependencyService for the implementation a
        // platform project registered, and DependencyService.Get returns null when none is
        // registered for that interface. Scope.SingleInstance makes StrongInject call a factory
        // once per container and reuse the result, so each lookup runs at most once.
        [Factory(Scope.SingleInstance)]
        protected IDeepLinksService DeepLinksServiceFactory()
            => DependencyService.Get<IDeepLinksService>();

        [Factory(Scope.SingleInstance)]
        protected IMapService MapServiceFactory()
            => DependencyService.Get<IMapService>();

        [Factory(Scope.SingleInstance)]
        protected IPlatformPayService PlatformPayServiceFactory()
            => DependencyService.Get<IPlatformPayService>();

        // The Apple and Android push service factories both sit in this shared module. A factory
        // runs only when something being resolved depends on its interface.
        [Factory(Scope.SingleInstance)]
        protected IApplePushNotificationsServiceXamarin ApplePushNotificationsServiceFactory()
            => DependencyService.Get<IApplePushNotificationsServiceXamarin>();

        [Factory(Scope.SingleInstance)]
        protected IAndroidPushNotificationServiceXamarin AndroidPushNotificationServiceFactory()
            => DependencyService.Get<IAndroidPushNotificationServiceXamarin>();

        [Factory(Scope.SingleInstance)]
        protected IStatusBarService StatusBarServiceFactory()
            => DependencyService.Get<IStatusBarService>();

        [Factory(Scope.SingleInstance)]
        protected IDeviceSpecificServiceXamarin DeviceSpecificServiceFactory()
            => DependencyService.Get<IDeviceSpecificServiceXamarin>();

        [Factory(Scope.SingleInstance)]
        protected ISignWithAppleIosService SignWithAppleIosServiceFactory()
            => DependencyService.Get<ISignWithAppleIosService>();

        [Factory(Scope.SingleInstance)]
        protected IiOSWidgetService WidgetServiceFactory()
            => DependencyService.Get<IiOSWidgetService>();

        [Factory(Scope.SingleInstance)]
        protected IPlatformStoreService PlatformStoreServiceFactory()
            => DependencyService.Get<IPlatformStoreService>();

        [Factory(Scope.SingleInstance)]
        protected IFirebaseAnalyticsService FirebaseAnalyticsServiceFactory()
            => DependencyService.Get<IFirebaseAnalyticsService>();

        [Factory(Scope.SingleInstance)]
        protected INativeFacebookAnalyticsService FacebookAnalyticsServiceFactory()
            => DependencyService.Get<INativeFacebookAnalyticsService>();

        [Factory(Scope.SingleInstance)]
        protected IAudioPlayer AudioPlayerFactory()
            => DependencyService.Get<IAudioPlayer>();

        [Factory(Scope.SingleInstance)]
        protected IScreenService ScreenServiceFactory()
            => DependencyService.Get<IScreenService>();

        // IAndroidLogger is looked up the same way, so on a platform with no registered
        // implementation this factory returns null.
        [Factory(Scope.SingleInstance)]
        protected IAndroidLogger AndroidLoggerFactory()
            => DependencyService.Get<IAndroidLogger>();

        [Factory(Scope.SingleInstance)]
        protected INativeMessageHandlerProvider NativeMessageHandlerProviderFactory()
            => DependencyService.Get<INativeMessageHandlerProvider>();
        #endregion
    }
}
