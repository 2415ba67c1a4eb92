/*
 * Cached collection of virtual brands, given ClearCacheReason.PreselectedOrderTypeChanged; each
 * brand is converted to CacheableVirtualBrandModel and back.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioVirtualBrandsSubject(ICacheService cacheService)
    : CollectionCachedSubject<SolbeLioVirtualBrand, CacheableVirtualBrandModel>(
        cacheService,
        ClearCacheReason.PreselectedOrderTypeChanged)
{
    protected override SolbeLioVirtualBrand ConvertCachedDataToModel(CacheableVirtualBrandModel cachedData)
    {
        // The selected brand is held separately by SelectedVirtualBrandSubject, a plain behavior
        // subject.
        return new SolbeLioVirtualBrand(cachedData);
    }

    protected override CacheableVirtualBrandModel ConvertModelToCachedData(SolbeLioVirtualBrand data)
    {
        return new CacheableVirtualBrandModel(data);
    }
}
