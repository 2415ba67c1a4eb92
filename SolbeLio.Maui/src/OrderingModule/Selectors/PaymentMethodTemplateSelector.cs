/*
 * Maps each payment method to a row template by its type. Six types each have a template assigned
 * from XAML, and any other type is rejected with an exception.
 */
using System;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.Maui.OrderingModule.Selectors;

public class PaymentMethodTemplateSelector : DataTemplateSelector
{
    public DataTemplate TemporaryCardTemplate { get; set; } = null!;
    public DataTemplate CreditCardTemplate { get; set; } = null!;
    public DataTemplate PlatformPayTemplate { get; set; } = null!;
    public DataTemplate AccountChargeTemplate { get; set; } = null!;
    public DataTemplate BankTransferTemplate { get; set; } = null!;
    public DataTemplate PayPalTemplate { get; set; } = null!;
    
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // A non-null item of another type throws InvalidCastException. A null item passes the cast
        // and then throws NullReferenceException when Type is read.
        ISolbeLioPaymentMethod paymentMethod = (ISolbeLioPaymentMethod)item;
        
        // Types outside the six listed throw. For example, AddNew, which
        // PaymentTileTemplateSelector handles, has no template here.
        return paymentMethod.Type switch
        {
            PaymentMethodType.CreditCard => CreditCardTemplate,
            PaymentMethodType.TemporaryCard => TemporaryCardTemplate,
            PaymentMethodType.PlatformPay => PlatformPayTemplate,
            PaymentMethodType.AccountCharge => AccountChargeTemplate,
            PaymentMethodType.PayPal => PayPalTemplate,
            PaymentMethodType.BankTransfer => BankTransferTemplate,
            
            _ => throw new ArgumentOutOfRangeException(nameof(paymentMethod.Type), $"{paymentMethod.Type} is not supported."),
        };
    }
}
