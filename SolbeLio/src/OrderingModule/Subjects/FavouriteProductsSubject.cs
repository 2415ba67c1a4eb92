/*
 * Persists favourite products through the cache service. It converts each model to its cacheable
 * form and back again.
 */
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Models.Product;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.OrderingModule.Subjects;

/// <summary>
/// Cached list of favourite products, stored as CacheableNorratecFavoriteProduct and cleared on
/// ClearCacheReason.NewDeviceVerification.
/// </summary>
public class FavouriteProductsSubject(ICacheService cacheService) : CollectionCachedSubject<NorratecFavoriteProduct, CacheableNorratecFavoriteProduct>(cacheService, ClearCacheReason.NewDeviceVerification)
{
    #region Overrides of CollectionCachedSubject<NorratecFavoriteProduct,CacheableNorratecFavoriteProduct>

    /// <summary>
    /// Builds the stored form by constructing a new cacheable object from the given model.
    /// </summary>
    protected override CacheableNorratecFavoriteProduct ConvertModelToCachedData(NorratecFavoriteProduct data)
    {
        return new CacheableNorratecFavoriteProduct(data);
    }

    /// <summary>
    /// Reverse conversion: each cached entry yields a fresh model object built from the cached
    /// data.
    /// </summary>
    protected override NorratecFavoriteProduct ConvertCachedDataToModel(CacheableNorratecFavoriteProduct cachedData)
    {
        return new NorratecFavoriteProduct(cachedData);
    }

    #endregion
}
