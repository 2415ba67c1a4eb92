using Microsoft.Extensions.DependencyInjection;
using Mopups.Interfaces;
using Mopups.Services;
using NORRATEC.Common;
using NORRATEC.Core.Maui;
using NORRATEC.Core.Maui.Implementations;
using NORRATEC.Core.Maui.Payments;
using NORRATEC.Core.Maui.Persistence;
using NORRATEC.Core.Maui.Settings;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Extensions.Maui.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Services;
using NORRATEC.Services;
using NORRATEC.Services.Maui;
using NORRATEC.Services.Maui.BackgroundWorkers;
using NORRATEC.Services.Maui.Helpers;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Subjects;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using ISecureStorage = NORRATEC.Core.Auth.ISecureStorage;
using Scope = StrongInject.Scope;

namespace NORRATEC.Maui;

/// <summary>
/// The framework's services on MAUI (navigation, popups, shell, settings, storage, push
/// notifications, location, ...) on top of the framework's common ones. Services only an Android
/// file implements are not here: the Android build registers them (elsewhere, their stand-ins).
/// </summary>
[RegisterModule(typeof(NorratecFrameworkCommonModule))]
[Register(typeof(NorratecMauiModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(NavigationFlowSubject), Scope.SingleInstance, typeof(INavigationFlowSubject))]
[Register(typeof(MauiConnectivityChangedSubject), Scope.SingleInstance, typeof(IConnectivityChangedSubject))]
[Register(typeof(RouteService), Scope.SingleInstance, typeof(IRouteService))]
[Register(typeof(PageResolver), Scope.SingleInstance, typeof(IPageResolver))]
[Register(typeof(ShellNavigationService), Scope.SingleInstance, typeof(IShellNavigationService))]
[Register(typeof(NavigationService), Scope.SingleInstance, typeof(INavigationService))]
[Register(typeof(PopupService), typeof(IPopupService))]
// One for all popup services, so a popup is never shown twice at once.
[Register(typeof(PopupSemaphoresProvider), Scope.SingleInstance)]
[Register(typeof(ShareService), typeof(IShareService))]
[Register(typeof(GeoLocationService), Scope.SingleInstance, typeof(IGeoLocationService))]
[Register(typeof(PaymentMethodsManager), Scope.SingleInstance, typeof(IPaymentMethodsManager))]
// One per app, as the settings are kept in one place.
[Register(typeof(SettingsManager), Scope.SingleInstance, typeof(ISettingsManager), typeof(IThemeSettings))]
[Register(typeof(NorratecSecureStorage), Scope.SingleInstance, typeof(ISecureStorage))]
// One, because of the database file's lock.
[Register(typeof(DatabaseFilePathResolver), Scope.SingleInstance, typeof(IDatabaseFilePathResolver))]
[Register(typeof(ExternalBrowserService), typeof(IExternalBrowserService))]
[Register(typeof(PushNotificationsHandlerMaui), Scope.SingleInstance, typeof(IPushNotificationsHandler))]
[Register(typeof(BiometricAuthenticationManager), Scope.SingleInstance, typeof(IBiometricAuthenticationManager))]
[Register(typeof(PlatformService), typeof(IPlatformService))]
[Register(typeof(MapService), Scope.SingleInstance, typeof(IMapService))]
[Register(typeof(ScreenBrightnessManager), Scope.SingleInstance, typeof(IScreenBrightnessManager))]
[Register(typeof(AppVersionProvider), Scope.SingleInstance, typeof(IAppVersionProvider))]
// Keeps the status bar's colours in step with the page or popup on top.
[Register(typeof(StatusBarStyleAdjusterWorker), Scope.SingleInstance, typeof(IBackgroundWorker))]
[Register(typeof(SignWithAppleService), typeof(ISignWithAppleService))]
// The local log files (written while logging is enabled) the profile offers to share.
[Register(typeof(NORRATEC.Logging.LoggingConfiguration), Scope.SingleInstance, typeof(NORRATEC.Logging.Abstractions.ILoggingConfiguration))]
[Register(typeof(NORRATEC.Logging.SerilogConfigurator), Scope.SingleInstance, typeof(NORRATEC.Logging.Abstractions.ISerilogConfigurator), typeof(IConfigurator))]
public class NorratecMauiModule : MicrosoftDIConfigurator<INorratecMauiContainer>
{
    /// <summary>
    /// The popup stack every popup service shows its popups on.
    /// </summary>
    [Instance]
    public static IPopupNavigation PopupNavigationInstance => MopupService.Instance;

    /// <summary>
    /// Sign in with Apple on the device is an iOS service: the iOS build registers it with MAUI's
    /// DependencyService; elsewhere there is none (null), and SignWithAppleService reports Sign in
    /// with Apple as unavailable.
    /// </summary>
    [Factory(Scope.SingleInstance)]
    public static ISignWithAppleIosService SignWithAppleIosServiceFactory() => DependencyService.Get<ISignWithAppleIosService>();

    /// <summary>
    /// What MAUI builds itself needs from the container: the application's dependencies.
    /// </summary>
    public override void RegisterServices(IServiceCollection services, INorratecMauiContainer container)
    {
        services.AddSingletonServiceUsingContainer<IAsyncHelper>(container);
        services.AddSingletonServiceUsingContainer<IMitarelLogger>(container);
        services.AddSingletonServiceUsingContainer<IConnectivityChangedSubject>(container);
        services.AddSingletonServiceUsingContainer<INavigationService>(container);
        services.AddSingletonServiceUsingContainer<IShellNavigationService>(container);
        services.AddSingletonServiceUsingContainer<ICacheService>(container);
        services.AddSingletonServiceUsingContainer<IPushNotificationsHandler>(container);
        // Pages MAUI creates itself (a shell's contents) take these in their constructors.
        services.AddSingletonServiceUsingContainer<IMitarelDispatcher>(container);
        services.AddSingletonServiceUsingContainer<IDeviceSpecificService>(container);
    }
}
