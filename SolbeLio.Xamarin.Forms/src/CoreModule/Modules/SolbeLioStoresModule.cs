/*
 * Registers the store list and store detail screens, the location service and the location state
 * with StrongInject.
 */
using StrongInject;
using CacheService.Abstraction;
using SolbeLio.Xamarin.Forms.StoresModule.Popups;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.StoresModule.Services;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.Assignments;
using SolbeLio.StoresModule.Subjects;

namespace SolbeLio.Xamarin.Forms.CoreModule.Modules
{
    /// <summary>
    /// LocationsSubject is one shared instance exposed both as itself and as IClearCache, which
    /// adds to the IClearCache registrations in the ordering module.
    /// </summary>
    [Register(typeof(StoresPopup))]
    [Register(typeof(StoresViewModel))]
    [Register(typeof(StoreDetailsPopup))]
    [Register(typeof(StoreDetailsViewModel))]
    [Register(typeof(SolbeLioLocationService), typeof(ISolbeLioLocationService))]
    [Register(typeof(LocationAssignment))]
    [Register(typeof(LocationsSubject), Scope.SingleInstance, typeof(LocationsSubject), typeof(IClearCache))]
    [Register(typeof(FavoriteLocationIdSubject), Scope.SingleInstance)]
    public class SolbeLioStoresModule
    {
    }
}
