/*
 * Payment kinds reported to analytics; an undefined value such as 0 makes the conversion throw.
 */
namespace NORRATEC.Interfaces.Enums;

public enum AnalyticsPaymentType
{
    CreditCard = 1,
    ApplePay = 2,
    GooglePay = 3
}
