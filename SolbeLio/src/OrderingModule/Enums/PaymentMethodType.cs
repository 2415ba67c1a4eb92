/*
 * Payment kinds, numbered from zero; CreditCard is the default value.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum PaymentMethodType
{
    CreditCard,
    TemporaryCard,
    PlatformPay,
    AccountCharge,
    BankTransfer,
    PayPal,
    AddNew,
}
