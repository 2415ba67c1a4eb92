/*
 * Single cached subject for the current member, given ClearCacheReason.LoyaltyProgramChanged;
 * converts the member to and from CacheableSolbeLioMember.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioMemberSubject(ICacheService cacheService)
    : SingleCachedSubject<SolbeLioMember, CacheableSolbeLioMember>(
        cacheService,
        ClearCacheReason.LoyaltyProgramChanged)
{
    /// <summary>
    /// Every cached entry yields a member; nothing maps to null here.
    /// </summary>
    protected override SolbeLioMember ConvertCachedDataToModel(CacheableSolbeLioMember cachedData)
    {
        return new SolbeLioMember(cachedData);
    }

    protected override CacheableSolbeLioMember ConvertModelToCachedData(SolbeLioMember data)
    {
        return new CacheableSolbeLioMember(data);
    }
}
