/*
 * Cached collection of order type details, given ClearCacheReason.PreselectedOrderTypeChanged,
 * mapping between OrderTypeDetailsModel and CacheableOrderTypeModel.
 */
using SolbeLio.CoreModule.Cache.DeliveryProviders;
using SolbeLio.CoreModule.Models.DeliveryProviders;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace SolbeLio.CoreModule.Subjects;

/// <summary>
/// Not sealed, so subclasses can override the conversions.
/// </summary>
public class SolbeLioOrderTypesSubject(ICacheService cacheService)
    : CollectionCachedSubject<OrderTypeDetailsModel, CacheableOrderTypeModel>(
        cacheService,
        ClearCacheReason.PreselectedOrderTypeChanged)
{
    protected override CacheableOrderTypeModel ConvertModelToCachedData(OrderTypeDetailsModel data)
    {
        return new CacheableOrderTypeModel(data);
    }

    protected override OrderTypeDetailsModel ConvertCachedDataToModel(CacheableOrderTypeModel cachedData)
    {
        // Each cached entry is rebuilt into a full details model; none become null.
        return new OrderTypeDetailsModel(cachedData);
    }
}
