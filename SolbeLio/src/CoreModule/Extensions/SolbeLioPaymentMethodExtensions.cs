using System;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioPaymentMethodExtensions
    {
        /// <summary>
        /// Card kinds are cast to their concrete type, so a Type that disagrees with the object
        /// throws InvalidCastException. Non-card methods report Unknown; unknown types throw.
        /// </summary>
        public static ApiService.DTO.Enums.CreditCardType GetCardType(this ISolbeLioPaymentMethod paymentMethod)
        {
            return paymentMethod.Type switch
            {
                PaymentMethodType.CreditCard => ((SolbeLioCreditCard)paymentMethod).CardType,
                PaymentMethodType.TemporaryCard => ((SolbeLioTemporaryCreditCard)paymentMethod).CardType,
                PaymentMethodType.PlatformPay => ApiService.DTO.Enums.CreditCardType.Unknown,
                PaymentMethodType.AccountCharge => ApiService.DTO.Enums.CreditCardType.Unknown,
                PaymentMethodType.BankTransfer => ApiService.DTO.Enums.CreditCardType.Unknown,
                PaymentMethodType.PayPal => ApiService.DTO.Enums.CreditCardType.Unknown,
                _ => throw new ArgumentOutOfRangeException(nameof(paymentMethod.Type), $"{paymentMethod.Type} is not supported.")
            };
        }
    }
}
