using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

/// <summary>
/// PromotionItemAdd/Change
/// </summary>
public record PromotionItemAddedToCart(MitarelAnalyticsEventItemModel Item)
	: MitarelAnalyticsEventBase(MitarelAnalyticsEventType.PromotionItemAddedToCart);
