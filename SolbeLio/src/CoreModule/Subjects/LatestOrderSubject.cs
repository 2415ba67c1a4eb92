/*
 * Single cached subject for the latest past order that drops pushes whose online order Id matches
 * the current one.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class LatestOrderSubject(ICacheService cacheService)
    : SingleCachedSubject<PastOrderModel, CacheablePastOrderModel>(cacheService, ClearCacheReason.LoggedIn)
{
    public override void OnNext(PastOrderModel? value)
    {
        // Only OnlineOrder.Id is compared, so a changed order with the same Id is dropped; null
        // against null also returns early.
        if (Value?.OnlineOrder.Id == value?.OnlineOrder.Id)
        {
            return;
        }

        base.OnNext(value);
    }

    protected override CacheablePastOrderModel ConvertModelToCachedData(PastOrderModel data)
    {
        return new CacheablePastOrderModel(data);
    }

    protected override PastOrderModel? ConvertCachedDataToModel(CacheablePastOrderModel cachedData)
    {
        // Cached data without an online order becomes null.
        return cachedData.OnlineOrder is null ? null : new PastOrderModel(cachedData);
    }
}
