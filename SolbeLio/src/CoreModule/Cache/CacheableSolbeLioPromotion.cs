/*
 * Cached promotion. It copies id, texts, URL, new flag and type from a SolbeLioPromotion, stores
 * its two images as URL strings and wraps its item, if any, in a CacheableSolbeLioPromotionItem.
 */
using System;
using SolbeLio.HomeModule.Enums;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableSolbeLioPromotion : CacheableItem
    {
        public int Id { get; set; }

        public string Title { get; set; }
        public string Description { get; set; }

        public string Url { get; set; }

        public bool IsNew { get; set; }

        public PromotionType Type { get; set; }

        public CacheableSolbeLioPromotionItem PromotionItem { get; set; }

        /// <summary>
        /// Null when the promotion has no list image or that image has no URL; DetailsImage follows
        /// the same rule.
        /// </summary>
        public string ListBackgroundImage { get; set; }

        public string DetailsImage { get; set; }


        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableSolbeLioPromotion()
        {
        }


        public CacheableSolbeLioPromotion(SolbeLioPromotion promotion)
        {
            Id = promotion.Id;
            Title = promotion.Title;
            Description = promotion.Description;
            Url = promotion.Url;
            IsNew = promotion.IsNew;
            ListBackgroundImage = promotion.ListImage?.Url?.ToString();
            DetailsImage = promotion.DetailsImage?.Url?.ToString();
            Type = promotion.Type;
            // Without a source item, PromotionItem stays null rather than holding an empty
            // wrapper; the wrapper is itself a CacheableItem with its own timestamp.
            if (promotion.PromotionItem != null)
            {
                PromotionItem = new CacheableSolbeLioPromotionItem(promotion.PromotionItem);
            }
        }
    }
}
