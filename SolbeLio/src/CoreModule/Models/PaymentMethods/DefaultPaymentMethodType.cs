/*
 * Holds which payment method type is the default. It is set once, either directly or from its
 * cached form, and cannot change afterwards.
 */
using SolbeLio.CoreModule.Cache;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Models.PaymentMethods;

public class DefaultPaymentMethodType
{
    #region Properties

    public PaymentMethodType Type { get; }

    #endregion

    #region Constructors

    public DefaultPaymentMethodType(PaymentMethodType type)
    {
        Type = type;
    }

    public DefaultPaymentMethodType(CacheableDefaultPaymentMethodType cacheableDefaultPaymentMethodType)
    {
        Type = cacheableDefaultPaymentMethodType.Type;
    }

    #endregion
}
