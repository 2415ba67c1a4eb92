using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Models.PaymentMethods
{
    /// <summary>
    /// PayPal payment; it carries no data beyond its type.
    /// </summary>
    public class SolbeLioPayPal : ISolbeLioPaymentMethod
    {
        public PaymentMethodType Type => PaymentMethodType.PayPal;
    }
}
