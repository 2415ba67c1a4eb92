/*
 * Cached item attached to a promotion: its product id, menu flow id, name and price, copied from a
 * SolbeLioPromotionItem.
 */
using System;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.CoreModule.Cache;

public class CacheableSolbeLioPromotionItem : CacheableItem
{
    /// <summary>
    /// Either id may be null; both are copied unchanged, with no check between them.
    /// </summary>
    public long? ProductId { get; set; }

    public long? MenuFlowId { get; set; }

    public string Name { get; set; }

    public decimal Price { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableSolbeLioPromotionItem()
    {
    }

    public CacheableSolbeLioPromotionItem(SolbeLioPromotionItem promotionItem)
    {
        ProductId = promotionItem.ProductId;
        MenuFlowId = promotionItem.MenuFlowId;
        Name = promotionItem.Name;
        Price = promotionItem.Price;
    }
}
