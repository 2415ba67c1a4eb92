/*
 * Selects the template for a payment method entry from its Type, giving each of six payment kinds
 * its own layout through the six template properties. An item whose Type is not one of those six
 * throws ArgumentOutOfRangeException.
 */
using System;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Selectors
{
    public class PaymentMethodTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TemporaryCardTemplate { get; set; }
        public DataTemplate CreditCardTemplate { get; set; }
        public DataTemplate PlatformPayTemplate { get; set; }
        public DataTemplate AccountChargeTemplate { get; set; }
        public DataTemplate BankTransferTemplate { get; set; }
        public DataTemplate PayPalTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Every bound item must implement ISolbeLioPaymentMethod, or this cast throws.
            var paymentMethod = (ISolbeLioPaymentMethod) item;
            
            // PaymentMethodType also has AddCreditCard, which PaymentTileTemplateSelector handles.
            // It is not listed here, so an entry of that type bound to this selector reaches
            // default and throws.
            switch (paymentMethod.Type)
            {
                case PaymentMethodType.Credit:
                    return CreditCardTemplate;
                
                case PaymentMethodType.TempCreditCard:
                    return TemporaryCardTemplate;
                
                case PaymentMethodType.Platform:
                    return PlatformPayTemplate;
                
                case PaymentMethodType.ChargeAccount:
                    return AccountChargeTemplate;
                
                case PaymentMethodType.PayPal:
                    return PayPalTemplate;
                
                case PaymentMethodType.BankTransfer:
                    return BankTransferTemplate;
                
                default:
                    // nameof(paymentMethod.Type) gives "Type" as the parameter name, while the
                    // message carries the value, for example "AddCreditCard is not supported."
                    throw new ArgumentOutOfRangeException(nameof(paymentMethod.Type),
                        $"{paymentMethod.Type} is not supported.");
            }
        }
    }
}
