/*
 * Caches the default payment method type through the shared single cached subject. It converts
 * between the model and its cacheable form by constructing each from the other. It passes
 * ClearCacheReason.ManuallyRemoved and a trailing null to the base unchanged.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Models.PaymentMethods;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Rx.Subjects;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace SolbeLio.CoreModule.Subjects;

public class DefaultPaymentMethodTypeSubject : SingleCachedSubject<DefaultPaymentMethodType, CacheableDefaultPaymentMethodType>
{
    public DefaultPaymentMethodTypeSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.ManuallyRemoved, null) { }

    protected override CacheableDefaultPaymentMethodType ConvertModelToCachedData(DefaultPaymentMethodType data) =>
        new CacheableDefaultPaymentMethodType(data);

    protected override DefaultPaymentMethodType ConvertCachedDataToModel(CacheableDefaultPaymentMethodType cachedData) =>
        new DefaultPaymentMethodType(cachedData);
}
