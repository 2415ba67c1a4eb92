/*
 * Stores which payment method type is the default, copying only the Type of a
 * DefaultPaymentMethodType; the base class stamps the creation time.
 */
using System;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Cache;

public class CacheableDefaultPaymentMethodType : CacheableItem
{
    public PaymentMethodType Type { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableDefaultPaymentMethodType()
    {
    }

    public CacheableDefaultPaymentMethodType(DefaultPaymentMethodType paymentMethod)
    {
        Type = paymentMethod.Type;
    }
}
