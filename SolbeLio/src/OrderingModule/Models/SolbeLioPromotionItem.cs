/*
 * A promotion's product or menu flow reference, exposed as a product to display with the Promotion
 * type. It is built from an API item or from a cached item, and both give the same fields.
 */
using ApiService.DTO.LoyaltyApp;
using SolbeLio.CoreModule.Cache;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;

namespace SolbeLio.OrderingModule.Models
{
    public class SolbeLioPromotionItem : IProductToDisplay
    {
        public long? ProductId { get; }
        public long? MenuFlowId { get; }
        public string Name { get; }
        public decimal Price { get; }
        public ProductToDisplayType Type { get; } = ProductToDisplayType.Promotion;

        public SolbeLioPromotionItem(LoyaltyAppPromotionItemModel promotionItem)
        {
            ProductId = promotionItem.ProductId;
            MenuFlowId = promotionItem.MenuFlowId;
            // The name comes from the API item's PosDisplay field.
            Name = promotionItem.PosDisplay;
            // A missing API price becomes 0.
            Price = promotionItem.Price.GetValueOrDefault();
        }

        public SolbeLioPromotionItem(CacheableSolbeLioPromotionItem cacheablePromotionItem)
        {
            ProductId = cacheablePromotionItem.ProductId;
            MenuFlowId = cacheablePromotionItem.MenuFlowId;
            Name = cacheablePromotionItem.Name;
            Price = cacheablePromotionItem.Price;
        }
    }
}
