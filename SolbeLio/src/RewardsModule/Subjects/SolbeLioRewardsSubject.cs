/*
 * Keeps the reward collection in a cached subject, converting each reward to and from its
 * cacheable counterpart by concrete type whenever the base class stores or restores it. Publishing
 * is skipped when both the current and the incoming collections are empty, so repeated empty
 * results do not notify subscribers again.
 */
using System;
using System.Collections.Generic;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Models.Rewards;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.RewardsModule.Subjects;

public sealed class SolbeLioRewardsSubject : CollectionCachedSubject<NorratecRewardBase, CacheableNorratecRewardBase>
{
    /// <summary>
    /// Format string for the ArgumentException that both converters throw; {0} receives the runtime
    /// type name of the object that matched no case.
    /// </summary>
    private const string UnknownRewardTypeExceptionText = "Unknown reward type: {0}";

    public SolbeLioRewardsSubject(ICacheService cacheService) : base(cacheService,
        ClearCacheReason.CacheExpired)
    {
    }

    public override void OnNext(IReadOnlyCollection<NorratecRewardBase> value)
    {
        // Only the empty-to-empty case is dropped; an empty collection replacing a non-empty one
        // still goes through base.OnNext and clears what subscribers see.
        if (Value.Count == 0 && value.Count == 0)
        {
            return;
        }

        base.OnNext(value);
    }

    /// <summary>
    /// Maps each of the three reward types to its cacheable type and throws for any other subtype,
    /// so a new reward type needs a case here and a matching one in ConvertCachedDataToModel.
    /// </summary>
    protected override CacheableNorratecRewardBase ConvertModelToCachedData(NorratecRewardBase data) =>
        data switch
        {
            NorratecMenuFlowReward reward => new CacheableNorratecMenuFlowReward(reward),
            NorratecSaleDiscountReward discount => new CacheableNorratecSaleDiscountReward(discount),
            NorratecItemDiscountReward discount => new CacheableNorratecItemDiscountReward(discount),
            _ => throw new ArgumentException(string.Format(
                UnknownRewardTypeExceptionText, data.GetType().Name))
        };

    protected override NorratecRewardBase ConvertCachedDataToModel(CacheableNorratecRewardBase cachedData) =>
        cachedData switch
        {
            CacheableNorratecMenuFlowReward reward => new NorratecMenuFlowReward(reward),
            CacheableNorratecSaleDiscountReward discount => new NorratecSaleDiscountReward(discount),
            CacheableNorratecItemDiscountReward discount => new NorratecItemDiscountReward(discount),
            _ => throw new ArgumentException(string.Format(
                UnknownRewardTypeExceptionText, cachedData.GetType().Name))
        };
}
