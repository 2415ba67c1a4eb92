/*
 * Persists favourite menu flows through the cache service. It translates between the model type
 * and its cacheable form in both directions.
 */
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Models.MenuFlow;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.OrderingModule.Subjects;

/// <summary>
/// Cached list of favourite menu flows, stored as CacheableNorratecFavoriteMenuFlow and cleared on
/// ClearCacheReason.NewDeviceVerification.
/// </summary>
public class FavouriteMenuFlowsSubject(ICacheService cacheService) : CollectionCachedSubject<NorratecFavoriteMenuFlow, CacheableNorratecFavoriteMenuFlow>(cacheService, ClearCacheReason.NewDeviceVerification)
{
    #region Overrides of CollectionCachedSubject<NorratecFavoriteMenuFlow,CacheableNorratecFavoriteMenuFlow>

    /// <summary>
    /// Builds the stored form by constructing a new cacheable object from the given model.
    /// </summary>
    protected override CacheableNorratecFavoriteMenuFlow ConvertModelToCachedData(NorratecFavoriteMenuFlow data)
    {
        return new CacheableNorratecFavoriteMenuFlow(data);
    }

    /// <summary>
    /// Reverse conversion: each cached entry yields a fresh model object built from the cached
    /// data.
    /// </summary>
    protected override NorratecFavoriteMenuFlow ConvertCachedDataToModel(CacheableNorratecFavoriteMenuFlow cachedData)
    {
        return new NorratecFavoriteMenuFlow(cachedData);
    }

    #endregion
}
