/*
 * Converts a promotion item into an analytics item. The id is the product id, or else the
 * menu-flow id, or else 0. Quantity is fixed at 1 and location at 0.
 */
using SolbeLio.OrderingModule.Models;
using MITAREL.Analytics.Abstractions.Models;

namespace SolbeLio.OrderingModule.Extensions;

public static class SolbeLioPromotionItemExtensions
{
    public static MitarelAnalyticsEventItemModel ToNorratecAnalyticsEventItemModel(this SolbeLioPromotionItem promotionItem)
    {
        return new MitarelAnalyticsEventItemModel(promotionItem.ProductId ?? promotionItem.MenuFlowId.GetValueOrDefault(),
            promotionItem.Name, promotionItem.Price, 1, 0, null);
    }
}
