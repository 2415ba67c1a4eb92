/*
 * Cached collection of loyalty programs, given ClearCacheReason.LoyaltyProgramChanged, whose
 * overrides convert each program to and from CacheableSolbeLioLoyaltyProgram by constructing one
 * from the other.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioLoyaltyProgramsSubject(ICacheService cacheService)
    : CollectionCachedSubject<SolbeLioLoyaltyProgram, CacheableSolbeLioLoyaltyProgram>(
        cacheService,
        ClearCacheReason.LoyaltyProgramChanged)
{
    protected override CacheableSolbeLioLoyaltyProgram ConvertModelToCachedData(SolbeLioLoyaltyProgram data)
    {
        return new CacheableSolbeLioLoyaltyProgram(data);
    }

    protected override SolbeLioLoyaltyProgram ConvertCachedDataToModel(CacheableSolbeLioLoyaltyProgram cachedData)
    {
        // No cached entry is mapped to null here.
        return new SolbeLioLoyaltyProgram(cachedData);
    }
}
