/*
 * Data-free payment-method entry whose only member reports the BankTransfer type.
 */
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Models.PaymentMethods;

public class SolbeLioBankTransfer : ISolbeLioPaymentMethod
{
    public PaymentMethodType Type => PaymentMethodType.BankTransfer;
}
