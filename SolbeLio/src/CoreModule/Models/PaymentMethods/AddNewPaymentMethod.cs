/*
 * Data-free payment-method entry whose only member reports the AddNew type.
 */
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Models.PaymentMethods;

public class AddNewPaymentMethod : ISolbeLioPaymentMethod
{
    public PaymentMethodType Type => PaymentMethodType.AddNew;
}
