/*
 * Registers the store list, store detail and region search screens and the location services in
 * the StrongInject container behind ISolbeLioStoresContainer. It then exposes them to Microsoft DI
 * by resolving each one from that container. The two subjects are single instances in both
 * containers, while the screens, view models, services and the assignment are transient. Each type
 * passed to RegisterServices needs a matching Register attribute, and a service declared under an
 * interface must be requested by that interface.
 */
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using SolbeLio.Maui.StoresModule.Popups;
using SolbeLio.StoresModule.Assignments;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.Services;
using SolbeLio.StoresModule.Subjects;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.StoresModule.ViewModels.ComponentViewModels;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.Maui.CoreModule.Modules;

/// <summary>
/// Provides a module for registering stores related dependency injection configurations for the SolbeLio application.
/// </summary>
[Register(typeof(SolbeLioStoresModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(StoresPopup))]
[Register(typeof(StoresViewModel))]
[Register(typeof(StoreDetailsPopup))]
[Register(typeof(StoreDetailsViewModel))]
[Register(typeof(RegionSearchPopup))]
[Register(typeof(RegionSearchViewModel))]
[Register(typeof(SolbeLioLocationService), typeof(ISolbeLioLocationService))]
[Register(typeof(SolbeLioGeolocationService), typeof(ISolbeLioGeolocationService))]
[Register(typeof(LocationAssignment))]
[Register(typeof(LocationsSubject), Scope.SingleInstance, typeof(LocationsSubject), typeof(IClearCache))]
[Register(typeof(FavoriteLocationIdSubject), Scope.SingleInstance)]
[Register(typeof(RegionSearchNearbyAddressComponentViewModel))]
public class SolbeLioStoresModule : MicrosoftDIConfigurator<ISolbeLioStoresContainer>
{
    /// <summary>
    /// Registers the necessary services and dependencies with the microsoft DI container for the SolbeLio application.
    /// </summary>
    public override void RegisterServices(IServiceCollection services, ISolbeLioStoresContainer container)
    {
        // LocationsSubject and FavoriteLocationIdSubject are single instances in the container and
        // singletons here, so every screen that resolves them shares one object. LocationsSubject
        // is also registered with the container as IClearCache, but only its concrete type is
        // added to Microsoft DI.
        services.AddSingletonServiceUsingContainer<LocationsSubject>(container);
        services.AddSingletonServiceUsingContainer<FavoriteLocationIdSubject>(container);

        services.AddTransientServiceUsingContainer<StoresPopup>(container);
        services.AddTransientServiceUsingContainer<StoresViewModel>(container);
        services.AddTransientServiceUsingContainer<StoreDetailsPopup>(container);
        services.AddTransientServiceUsingContainer<StoreDetailsViewModel>(container);
        // The location service is registered only under ISolbeLioLocationService, so consumers
        // must request the interface; Microsoft DI has no registration for the concrete class. The
        // same holds for the geolocation service below.
        services.AddTransientServiceUsingContainer<ISolbeLioLocationService>(container);
        services.AddTransientServiceUsingContainer<LocationAssignment>(container);
        services.AddTransientServiceUsingContainer<RegionSearchPopup>(container);
        services.AddTransientServiceUsingContainer<RegionSearchViewModel>(container);
        services.AddTransientServiceUsingContainer<ISolbeLioGeolocationService>(container);
        services.AddTransientServiceUsingContainer<RegionSearchNearbyAddressComponentViewModel>(container);
    }
}
