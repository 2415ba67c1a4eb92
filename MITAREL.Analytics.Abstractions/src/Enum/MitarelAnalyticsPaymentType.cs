/*
 * Three payment methods, numbered from 1 so that 0 matches none.
 */
namespace MITAREL.Analytics.Abstractions.Enum;

public enum MitarelAnalyticsPaymentType
{
    CreditCard = 1,
    ApplePay = 2,
    GooglePay = 3
}
