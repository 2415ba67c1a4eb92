using StrongInject;
using SolbeLio.Maui.StoresModule.Popups;
using SolbeLio.StoresModule.Assignments;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.Services;
using SolbeLio.StoresModule.Subjects;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.StoresModule.ViewModels.ComponentViewModels;
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports SolbeLioStoresModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface ISolbeLioStoresContainer :
    IContainer<LocationsSubject>,
    IContainer<FavoriteLocationIdSubject>,
    IContainer<StoresPopup>,
    IContainer<StoresViewModel>,
    IContainer<StoreDetailsPopup>,
    IContainer<StoreDetailsViewModel>,
    IContainer<ISolbeLioLocationService>,
    IContainer<LocationAssignment>,
    IContainer<RegionSearchPopup>,
    IContainer<RegionSearchViewModel>,
    IContainer<ISolbeLioGeolocationService>,
    IContainer<RegionSearchNearbyAddressComponentViewModel>
{
}
