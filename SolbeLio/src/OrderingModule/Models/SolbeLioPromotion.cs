/*
 * A promotion shown in the app, built either from a loyalty API promotion or from a cached
 * promotion. The API path starts with empty images, marks the promotion as new, and uses only the
 * first promotion item. When that item exists, the type is set to OrderNow; otherwise the type
 * keeps its default value. The cached path copies the images, IsNew, the type and the item as
 * stored.
 */
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Cache;
using SolbeLio.HomeModule.Enums;
using MITAREL.Agnostics.Abstractions.Extensions;
using ApiService.DTO.LoyaltyApp;

namespace SolbeLio.OrderingModule.Models
{
    public sealed class SolbeLioPromotion
    {
        public int Id { get; }

        public string? Title { get; }
        public string? Description { get; }
        public string? Url { get; }
        public bool IsNew { get; }
        public PromotionType Type { get; }

        public SolbeLioPromotionItem? PromotionItem { get; }

        public NorratecImageSource ListImage { get; }
        public NorratecImageSource DetailsImage { get; }

        public SolbeLioPromotion(LoyaltyAppPromotionModel promotion)
        {
            Id = promotion.Id;

            // API promotions carry no image data here, so both images start empty.
            ListImage = new NorratecImageSource();
            DetailsImage = new NorratecImageSource();

            Title = promotion.Title;
            Description = promotion.Text;
            Url = promotion.PromotionUrl;
            IsNew = true;

            // Only the first item is kept, and Type becomes OrderNow only when an item exists.
            if (!promotion.PromotionItems.IsNullOrEmpty())
            {
                PromotionItem = new SolbeLioPromotionItem(promotion.PromotionItems.First());
                Type = PromotionType.OrderNow;
            }
        }

        public SolbeLioPromotion(CacheableSolbeLioPromotion promotion)
        {
            Id = promotion.Id;

            ListImage = new NorratecImageSource(promotion.ListBackgroundImage);
            DetailsImage = new NorratecImageSource(promotion.DetailsImage);

            Title = promotion.Title;
            Description = promotion.Description;
            Url = promotion.Url;
            IsNew = promotion.IsNew;
            Type = promotion.Type;

            // A cached promotion with no item leaves PromotionItem null.
            if (promotion.PromotionItem is not null)
            {
                PromotionItem = new SolbeLioPromotionItem(promotion.PromotionItem);
            }
        }
    }
}
