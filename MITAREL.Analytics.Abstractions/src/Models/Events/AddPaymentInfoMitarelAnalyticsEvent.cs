using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events
{
    /// <summary>
    /// Add payment info event
    /// </summary>
    public record AddPaymentInfoMitarelAnalyticsEvent(
        MitarelAnalyticsPaymentType PaymentType,
        decimal TotalPrice,
        string? CurrencyCode,
        string? PromoCode,
        IEnumerable<MitarelAnalyticsEventItemModel> Items) : MitarelAnalyticsEventBase(MitarelAnalyticsEventType.AddPaymentInfo);
}
