/*
 * Cached collection of member addresses using the NorratecAddressModel types, given
 * ClearCacheReason.LoggedIn rather than the loyalty-program reason several sibling subjects use.
 */
using BusinessLogic.Interfaces.Cache;
using BusinessLogic.Interfaces.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public class SolbeLioMemberAddressesSubject(ICacheService cacheService)
    : CollectionCachedSubject<NorratecAddressModel, CacheableNorratecAddressModel>(cacheService, ClearCacheReason.LoggedIn)
{
    protected override CacheableNorratecAddressModel ConvertModelToCachedData(NorratecAddressModel data)
    {
        return new CacheableNorratecAddressModel(data);
    }

    protected override NorratecAddressModel ConvertCachedDataToModel(CacheableNorratecAddressModel cachedData)
    {
        // Each cached address maps one-to-one to a model; none are skipped.
        return new NorratecAddressModel(cachedData);
    }
}
