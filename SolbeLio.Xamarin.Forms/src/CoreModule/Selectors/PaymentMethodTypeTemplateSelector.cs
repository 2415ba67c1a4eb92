/*
 * Picks the data template for a bound payment method entry by switching on its PaymentMethodType
 * value. Each handled enum case maps to one of six settable template properties, and a value with
 * no case throws.
 */
using System;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.OrderingModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Selectors;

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
        // The bound item must be a boxed PaymentMethodType: any other type throws
        // InvalidCastException, and a null item throws NullReferenceException on unboxing.
        var paymentMethodType = (PaymentMethodType)item;

        DataTemplate result;
        
        switch(paymentMethodType)
        {
            case PaymentMethodType.CreditCard:
                result = CreditCardTemplate;
                break;
            case PaymentMethodType.TemporaryCard:
                result = TemporaryCardTemplate;
                break;
            case PaymentMethodType.PlatformPay:
                result = PlatformPayTemplate;
                break;
            case PaymentMethodType.AccountCharge:
                result = AccountChargeTemplate;
                break;
            case PaymentMethodType.BankTransfer:
                result = BankTransferTemplate;
                break;
            case PaymentMethodType.PayPal:
                result = PayPalTemplate;
                break;
            default:
                // An enum member with no matching case ends up here and throws
                // ArgumentOutOfRangeException naming the value.
                throw new ArgumentOutOfRangeException(nameof(paymentMethodType), $"{paymentMethodType} is not supported.");
        }

        // A template property that was never assigned is returned as null here rather than raising
        // an error.
        return result;
    }
}
