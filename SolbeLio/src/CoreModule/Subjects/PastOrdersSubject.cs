/*
 * Aggregated cached collection of past orders, given ClearCacheReason.LoggedIn, converting each
 * order to and from CacheablePastOrderModel.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class PastOrdersSubject(ICacheService cacheService)
    : AggregatedCollectionCachedSubject<PastOrderModel, CacheablePastOrderModel>(
        cacheService,
        ClearCacheReason.LoggedIn)
{
    protected override CacheablePastOrderModel ConvertModelToCachedData(PastOrderModel data)
    {
        return new CacheablePastOrderModel(data);
    }

    protected override PastOrderModel? ConvertCachedDataToModel(CacheablePastOrderModel cachedData)
    {
        // Entries lacking an online order convert to null instead of a model.
        return cachedData.OnlineOrder is null ? null : new PastOrderModel(cachedData);
    }
}
