/*
 * Cached collection of recent delivery addresses, given ClearCacheReason.LoyaltyProgramChanged,
 * that keeps only the three most recently used addresses.
 */
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models.Delivery;
using MITAREL.Agnostics.Extensions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public class RecentDeliveryAddressesSubject(ICacheService cacheService)
    : CollectionCachedSubject<SolbeLioRecentAddressModel, CacheableSolbeLioRecentAddressModel>(
        cacheService,
        ClearCacheReason.LoyaltyProgramChanged)
{
    protected override CacheableSolbeLioRecentAddressModel ConvertModelToCachedData(
        SolbeLioRecentAddressModel data)
    {
        return new CacheableSolbeLioRecentAddressModel(data);
    }

    protected override SolbeLioRecentAddressModel ConvertCachedDataToModel(
        CacheableSolbeLioRecentAddressModel cachedData)
    {
        return new SolbeLioRecentAddressModel(cachedData);
    }

    public override void OnNext(IReadOnlyCollection<SolbeLioRecentAddressModel> value)
    {
        // Incoming addresses are merged with the current Value, sorted by LastUsed ascending, and
        // the last three kept; e.g. two held plus two new gives four and the oldest is dropped.
        // Concat does not remove duplicates, so one address can appear twice.
        base.OnNext(Value.Concat(value).OrderBy(address => address.LastUsed).TakeLast(3).ToReadOnlyList());
    }
}
