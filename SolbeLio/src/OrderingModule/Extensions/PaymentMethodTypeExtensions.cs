using NORRATEC.Interfaces.Enums;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Analytics.Abstractions.Enum;
using PaymentMethodType = SolbeLio.OrderingModule.Enums.PaymentMethodType;

namespace SolbeLio.OrderingModule.Extensions;

/// <summary>
/// Contains payment method type extensions
/// </summary>
public static class PaymentMethodTypeExtensions
{
    /// <summary>
    /// To analytics payment type
    /// </summary>
    /// <param name="paymentMethodType">Payment method type</param>
    /// <param name="runtimePlatformType">Runtime platform type</param>
    /// <exception cref="ArgumentOutOfRangeException">Payment method type not supported</exception>
    public static MitarelAnalyticsPaymentType ToAnalyticsPaymentType(this PaymentMethodType paymentMethodType,
        RuntimePlatformType runtimePlatformType)
    {
        // Account charge (the wallet) and credit card are both reported as credit card. Platform pay depends on
        // the runtime: Google on Android, Apple on iOS. Any other platform, or any other payment
        // method, throws ArgumentOutOfRangeException, so a new enum value needs a branch here.
        return paymentMethodType switch
        {
            PaymentMethodType.AccountCharge or PaymentMethodType.CreditCard => MitarelAnalyticsPaymentType.CreditCard,
            PaymentMethodType.PlatformPay => runtimePlatformType switch
            {
                RuntimePlatformType.Android => MitarelAnalyticsPaymentType.GooglePay,
                RuntimePlatformType.iOS => MitarelAnalyticsPaymentType.ApplePay,
                _ => throw new ArgumentOutOfRangeException(nameof(paymentMethodType), paymentMethodType,
                    $"{paymentMethodType} is not supported")
            },
            _ => throw new ArgumentOutOfRangeException(nameof(paymentMethodType), paymentMethodType,
                $"{paymentMethodType} is not supported")
        };
    }
}
