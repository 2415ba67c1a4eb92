namespace MITAREL.Analytics.Abstractions.Models
{
    /// <summary>
    /// Event item
    /// </summary>
    public record MitarelAnalyticsEventItemModel(
        long Id,
        string Name,
        decimal Price,
        int Quantity,
        int LocationNo,
        string? PromoCode = null);
}
