using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events
{
    /// <summary>
    /// Add to cart event
    /// </summary>
    public record AddToCartMitarelAnalyticsEvent(
        decimal Price,
        string CurrencyCode,
        IEnumerable<MitarelAnalyticsEventItemModel> Items) : MitarelAnalyticsEventBase(MitarelAnalyticsEventType.AddToCart);
}
