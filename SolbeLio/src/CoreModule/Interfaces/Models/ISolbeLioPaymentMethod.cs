using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Interfaces.Models;

/// <summary>
/// Only the payment type is exposed, and this is what SubmitAndPayForOrderAsync receives as the
/// payment method.
/// </summary>
public interface ISolbeLioPaymentMethod
{
    /// <summary>
    /// The <see cref="PaymentMethodType" /> associated with the payment method
    /// </summary>
    PaymentMethodType Type { get; }
}
