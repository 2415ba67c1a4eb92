using System;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Extensions
{
    public static class AnalyticsPaymentTypeExtensions
    {
        /// <summary>
        /// The "payment_type" value sent with the payment-info event, in the snake_case of the keys.
        /// </summary>
        public static string ToAnalyticsParameterValue(this AnalyticsPaymentType paymentType)
        {
            return paymentType switch
            {
                AnalyticsPaymentType.CreditCard => "credit_card",
                AnalyticsPaymentType.ApplePay => "apple_pay",
                AnalyticsPaymentType.GooglePay => "google_pay",
                _ => throw new ArgumentOutOfRangeException(nameof(paymentType), paymentType, paymentType + " is not supported.")
            };
        }
    }
}
