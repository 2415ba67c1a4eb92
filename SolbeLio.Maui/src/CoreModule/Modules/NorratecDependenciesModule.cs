/*
 * Sets up dependency injection for the app's core services by combining a StrongInject
 * compile-time container with a Microsoft.Extensions.DependencyInjection service collection. The
 * class attributes declare the container's registrations and import four other modules.
 * RegisterServices then exposes a chosen subset of those registrations to the service collection,
 * and each entry is resolved through the container when it is requested. The module also registers
 * itself as a single-instance IMicrosoftDIConfigurator, so it can be resolved from the container
 * as a configurator.
 */
using NORRATEC.Interfaces;
using NORRATEC.Maui;
using NORRATEC.Maui.FeaturesModules;
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using SolbeLio.CoreModule.Handlers;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Services;
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.PersistentStorage;

namespace SolbeLio.Maui.CoreModule.Modules;

/// <summary>
/// The attributes define what StrongInject generates for INorratecDependenciesContainer. Anything
/// resolved from that container must be registered here or in one of the imported modules, or the
/// container fails to compile.
/// </summary>
[RegisterModule(typeof(NorratecMauiModule))]
[RegisterModule(typeof(FutureOrderingModule))]
[RegisterModule(typeof(WalletPassesModule))]  
[RegisterModule(typeof(MitarelPersistentStorageModule))]
[Register(typeof(NorratecDependenciesModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(SolbeLioSessionService), Scope.SingleInstance, typeof(global::ApiService.Core.Interfaces.ISessionService))]
[Register(typeof(CheckInternetConnectionHelper), typeof(global::MITAREL.Common.Abstractions.Interfaces.IMitarelInternetConnectionHelper))]
[Register(typeof(FacebookSettingsProvider), typeof(IFacebookSettingsProvider))]
[Register(typeof(SolbeLioCreditCardSecureHandler), typeof(ICreditCardSecureHandler))]
[Register(typeof(global::SolbeLio.StoresModule.Services.GooglePlacesApiAuthenticator), Scope.SingleInstance, typeof(global::ApiService.Core.Interfaces.IAuthenticator))]
[Register(typeof(global::SolbeLio.StoresModule.Services.GoogleGeocodingApiAuthenticator), Scope.SingleInstance, typeof(global::ApiService.Core.Interfaces.IAuthenticator))]
public class NorratecDependenciesModule : MicrosoftDIConfigurator<INorratecDependenciesContainer>
{
    /// <summary>
    /// Each call adds a service-collection entry whose factory resolves T from the container. The
    /// generic argument has to be the interface, because these concrete classes are registered only
    /// under their interfaces. The two authenticators and the imported modules' types are not added
    /// here, so only code inside the container can inject them.
    /// </summary>
    public override void RegisterServices(IServiceCollection services, INorratecDependenciesContainer container)
    {
        // This is a singleton on both sides: the container holds one SolbeLioSessionService, and
        // the service collection keeps the first instance it resolves.
        services.AddSingletonServiceUsingContainer<global::ApiService.Core.Interfaces.ISessionService>(container);
        // These three use the default container scope and are transient here, so each request
        // builds a fresh object.
        services.AddTransientServiceUsingContainer<global::MITAREL.Common.Abstractions.Interfaces.IMitarelInternetConnectionHelper>(container);
        services.AddTransientServiceUsingContainer<IFacebookSettingsProvider>(container);
        services.AddTransientServiceUsingContainer<ICreditCardSecureHandler>(container);

    }
}
