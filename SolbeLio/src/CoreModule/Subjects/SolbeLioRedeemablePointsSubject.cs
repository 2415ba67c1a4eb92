/*
 * Single cached subject for redeemable points, given ClearCacheReason.LoyaltyProgramChanged; the
 * whole model goes into the cacheable type but only its Value is used to restore it.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioRedeemablePointsSubject(ICacheService cacheService)
    : SingleCachedSubject<SolbeLioRedeemablePoints, CacheableSolbeLioRedeemablePoints>(
        cacheService,
        ClearCacheReason.LoyaltyProgramChanged)
{
    protected override CacheableSolbeLioRedeemablePoints ConvertModelToCachedData(
        SolbeLioRedeemablePoints data)
    {
        return new CacheableSolbeLioRedeemablePoints(data);
    }

    protected override SolbeLioRedeemablePoints ConvertCachedDataToModel(
        CacheableSolbeLioRedeemablePoints cachedData)
    {
        // Restores from cachedData.Value alone, so any other state in the cacheable object is not
        // carried back.
        return new SolbeLioRedeemablePoints(cachedData.Value);
    }
}
