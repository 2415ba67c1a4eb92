/*
 * Picks the DataTemplate for an item that is a PaymentMethodType value by mapping each of six enum
 * values to a template property set from markup or code; any other value throws.
 */
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.Maui.CoreModule.Selectors;

public class PaymentMethodTypeTemplateSelector : DataTemplateSelector
{
    public DataTemplate TemporaryCardTemplate { get; set; }

    public DataTemplate CreditCardTemplate { get; set; }

    public DataTemplate PlatformPayTemplate { get; set; }

    public DataTemplate AccountChargeTemplate { get; set; }

    public DataTemplate PayPalTemplate { get; set; }

    public DataTemplate BankTransferTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // The item is unboxed directly, so a non-enum item throws InvalidCastException and a null
        // item throws NullReferenceException before the switch runs.
        var paymentMethodType = (PaymentMethodType)item;

        // A template property left unset makes the matching arm return null.
        return paymentMethodType switch
        {
            PaymentMethodType.CreditCard => CreditCardTemplate,
            PaymentMethodType.TemporaryCard => TemporaryCardTemplate,
            PaymentMethodType.PlatformPay => PlatformPayTemplate,
            PaymentMethodType.AccountCharge => AccountChargeTemplate,
            PaymentMethodType.BankTransfer => BankTransferTemplate,
            PaymentMethodType.PayPal => PayPalTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(paymentMethodType), $"{paymentMethodType} is not supported.")
        };
    }
}
