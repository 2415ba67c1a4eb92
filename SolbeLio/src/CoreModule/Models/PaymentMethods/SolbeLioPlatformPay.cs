using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Models.PaymentMethods
{
    /// <summary>
    /// Platform wallet payment; it carries no data beyond its type.
    /// </summary>
    public class SolbeLioPlatformPay : ISolbeLioPaymentMethod
    {
        public PaymentMethodType Type => PaymentMethodType.PlatformPay;
    }
}
