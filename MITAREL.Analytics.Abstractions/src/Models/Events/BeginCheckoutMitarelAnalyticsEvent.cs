using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events
{
    /// <summary>
    /// Begin checkout event
    /// </summary>
    public record BeginCheckoutMitarelAnalyticsEvent(
        decimal TotalPrice,
        string? CurrencyCode, 
        string? PromoCode,
        IEnumerable<MitarelAnalyticsEventItemModel> Items) : MitarelAnalyticsEventBase(MitarelAnalyticsEventType.BeginCheckout);
}
