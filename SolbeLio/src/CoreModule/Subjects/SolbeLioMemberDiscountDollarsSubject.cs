/*
 * Single cached subject for the member's discount dollars, given
 * ClearCacheReason.LoyaltyProgramChanged; the overrides translate between the model and its
 * cacheable form.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioMemberDiscountDollarsSubject(ICacheService cacheService)
    : SingleCachedSubject<SolbeLioMemberDiscountDollars, CacheableSolbeLioMemberDiscountDollars>(
        cacheService,
        ClearCacheReason.LoyaltyProgramChanged)
{
    /// <summary>
    /// The whole model is handed to the cacheable type's constructor.
    /// </summary>
    protected override CacheableSolbeLioMemberDiscountDollars ConvertModelToCachedData(
        SolbeLioMemberDiscountDollars data)
    {
        return new CacheableSolbeLioMemberDiscountDollars(data);
    }

    protected override SolbeLioMemberDiscountDollars ConvertCachedDataToModel(
        CacheableSolbeLioMemberDiscountDollars cachedData)
    {
        // Unlike the wallet balance subject, no default value is given to the base constructor.
        return new SolbeLioMemberDiscountDollars(cachedData);
    }
}
