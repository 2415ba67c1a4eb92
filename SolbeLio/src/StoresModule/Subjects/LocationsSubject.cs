/*
 * Cached collection subject for store locations. The two overrides convert each location to and
 * from CacheableSolbeLioLocationModel for the base CollectionCachedSubject, which receives the
 * cache service and ClearCacheReason.LoggedIn.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.StoresModule.Subjects;

public class LocationsSubject : CollectionCachedSubject<SolbeLioLocationModel, CacheableSolbeLioLocationModel>
{
    public LocationsSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.LoggedIn)
    {
    }

    protected override SolbeLioLocationModel ConvertCachedDataToModel(CacheableSolbeLioLocationModel cachedData)
    {
        return new SolbeLioLocationModel(cachedData);
    }

    protected override CacheableSolbeLioLocationModel ConvertModelToCachedData(SolbeLioLocationModel data)
    {
        return new CacheableSolbeLioLocationModel(data);
    }
}
