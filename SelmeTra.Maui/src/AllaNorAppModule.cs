using AndroidServices;
using ApiService.Core;
using ApiService.Interfaces;
using ApiService.Services;
using BusinessLogic.Interfaces.FutureOrdering;
using MITAREL.Analytics;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.Logging.Abstractions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Maui;
using NORRATEC.Maui.FeaturesModules;
using NORRATEC.Mvvm.Interfaces;
using SelmeTra.Maui.Configurations;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Maui.CoreModule.Modules;
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using StrongInject;
using Scope = StrongInject.Scope;

namespace SelmeTra.Maui;

/// <summary>
/// The brand's container: its own settings and configurations, and the app's modules. Every module
/// that hands services on to Microsoft DI casts this one container to its own container interface,
/// so it implements each of them; the other types are those the app asks the container for by
/// type (MitarelServiceProvider.Get).
/// </summary>
[RegisterModule(typeof(SolbeLioCoreModule))]
// The brand's card payments go through Windcave (its Google Pay gateway too).
[RegisterModule(typeof(WindcavePaymentModule))]
[RegisterModule(typeof(MitarelAnalyticsModule))]
[RegisterModule(typeof(MitarelDependencyInjectionModule))]
// The services only Android files implement: their stand-ins on this build.
[RegisterModule(typeof(AndroidServicesModule))]
[Register(typeof(AllaNorAppSecrets), Scope.SingleInstance, typeof(IAppAuthModel), typeof(IAppThreadingSettings), typeof(IForcedLoggingConfig), typeof(IMitarelAnalyticsSettings), typeof(IPushNotificationsSettings), typeof(ISentryConfig))]
[Register(typeof(AllaNorAppInstanceSettings), Scope.SingleInstance, typeof(ISolbeLioInstanceSettings))]
[Register(typeof(AllaNorAppFutureOrderingConfiguration), Scope.SingleInstance, typeof(IFutureOrderingConfiguration))]
[Register(typeof(AllaNorApplePayConfiguration), Scope.SingleInstance, typeof(IApplePayConfiguration))]
[Register(typeof(AllaNorAppGooglePayConfiguration), Scope.SingleInstance, typeof(IGooglePayConfiguration))]
public partial class AllaNorAppModule :
    INorratecMauiContainer,
    IApiServiceCoreContainer,
    IApiServicesContainer,
    IMitarelAnalyticsContainer,
    INorratecDependenciesContainer,
    ISolbeLioCoreContainer,
    ISolbeLioHomeContainer,
    ISolbeLioOrderingContainer,
    ISolbeLioRewardsContainer,
    ISolbeLioProfileContainer,
    ISolbeLioStoresContainer,
    IContainer<IGeoLocationService>,
    IContainer<IAudioPlayer>,
    IContainer<IStatusBarService>
{
}
