/*
 * Immutable promotion-view event tagged ViewPromotion through the base constructor; it carries a
 * promotion id, a name and the related items.
 */
using System.Collections.Generic;
using MITAREL.Analytics.Abstractions.Enum;

namespace MITAREL.Analytics.Abstractions.Models.Events;

public record ViewPromotionMitarelAnalyticsEvent : MitarelAnalyticsEventBase
{
    public ViewPromotionMitarelAnalyticsEvent(int promotionId, string promotionName, IEnumerable<MitarelAnalyticsEventItemModel> items)
        : base(MitarelAnalyticsEventType.ViewPromotion)
    {
        PromotionId = promotionId;
        PromotionName = promotionName;
        // The caller's sequence is kept as is; later changes to it show through this event.
        Items = items;
    }

    public int PromotionId { get; }
    public string PromotionName { get; }

    public IEnumerable<MitarelAnalyticsEventItemModel> Items { get; }
}
