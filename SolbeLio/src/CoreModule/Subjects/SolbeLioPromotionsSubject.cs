/*
 * Cached collection of promotions from the ordering module's models, given
 * ClearCacheReason.PreselectedOrderTypeChanged, converting each promotion to and from
 * CacheableSolbeLioPromotion.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.OrderingModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioPromotionsSubject(ICacheService cacheService)
    : CollectionCachedSubject<SolbeLioPromotion, CacheableSolbeLioPromotion>(
        cacheService,
        ClearCacheReason.PreselectedOrderTypeChanged)
{
    protected override CacheableSolbeLioPromotion ConvertModelToCachedData(SolbeLioPromotion data)
    {
        return new CacheableSolbeLioPromotion(data);
    }

    protected override SolbeLioPromotion ConvertCachedDataToModel(CacheableSolbeLioPromotion cachedData)
    {
        // Every cached promotion becomes a model; none are filtered out.
        return new SolbeLioPromotion(cachedData);
    }
}
