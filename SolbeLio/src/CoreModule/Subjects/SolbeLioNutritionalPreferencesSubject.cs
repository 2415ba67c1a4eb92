/*
 * Cached collection of the member's nutritional preferences, given
 * ClearCacheReason.LoyaltyProgramChanged, converting each preference to and from its cacheable
 * form.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioNutritionalPreferencesSubject(ICacheService cacheService)
    : CollectionCachedSubject<SolbeLioMemberNutritionalPreferenceModel,
        CacheableSolbeLioMemberNutritionalPreferenceModel>(cacheService, ClearCacheReason.LoyaltyProgramChanged)
{
    protected override SolbeLioMemberNutritionalPreferenceModel ConvertCachedDataToModel(
        CacheableSolbeLioMemberNutritionalPreferenceModel cachedData)
    {
        // Only NutritionalPreferenceId is read back, so a preference is restored from its Id alone
        // whatever else the cacheable object holds.
        return new SolbeLioMemberNutritionalPreferenceModel(cachedData.NutritionalPreferenceId);
    }

    protected override CacheableSolbeLioMemberNutritionalPreferenceModel ConvertModelToCachedData(
        SolbeLioMemberNutritionalPreferenceModel data)
    {
        return new CacheableSolbeLioMemberNutritionalPreferenceModel(data);
    }
}
