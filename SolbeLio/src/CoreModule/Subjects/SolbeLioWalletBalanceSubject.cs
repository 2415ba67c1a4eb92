/*
 * Single cached subject for the member's wallet balance, given
 * ClearCacheReason.LoyaltyProgramChanged and a starting balance of 0.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public class SolbeLioWalletBalanceSubject(ICacheService cacheService)
    : SingleCachedSubject<SolbeLioMemberWalletBalance, CacheableSolbeLioMemberWalletBalance>(
        cacheService,
        ClearCacheReason.LoyaltyProgramChanged,
        new SolbeLioMemberWalletBalance(0))
{
    protected override CacheableSolbeLioMemberWalletBalance ConvertModelToCachedData(
        SolbeLioMemberWalletBalance data)
    {
        return new CacheableSolbeLioMemberWalletBalance(data);
    }

    protected override SolbeLioMemberWalletBalance ConvertCachedDataToModel(
        CacheableSolbeLioMemberWalletBalance cachedData)
    {
        // Rebuilt from Value only, like the redeemable points subject.
        return new SolbeLioMemberWalletBalance(cachedData.Value);
    }
}
