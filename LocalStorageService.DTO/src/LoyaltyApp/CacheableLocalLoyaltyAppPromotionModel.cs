/*
 * Holds a cacheable copy of a loyalty-app promotion, built from a LoyaltyAppPromotionModel, with a
 * parameterless constructor that lets LiteDB rebuild stored entries.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.Tags;
using System;
using System.Collections.Generic;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.LoyaltyApp
{
    public class CacheableLocalLoyaltyAppPromotionModel : CacheableItem
    {
        public int Id { get; set; }

        public int AppId { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public DateTime LastChangeDate { get; set; }

        public LoyaltyAppContentStatusType Status { get; set; }

        public string PromotionUrl { get; set; }

        public IEnumerable<TagModel> Tags { get; set; }

        /// <summary>
        /// Tags and PromotionItems are assigned by reference in the copying constructor, so they
        /// are the same sequence instances the source model holds.
        /// </summary>
        public IEnumerable<LoyaltyAppPromotionItemModel> PromotionItems { get; set; }

        public bool IsNew { get; set; }

        /// <summary>
        /// TileImageUrl and HeroImageUrl are not assigned by the copying constructor. They stay
        /// null unless set afterwards or restored from storage.
        /// </summary>
        public string TileImageUrl { get; set; }

        public string HeroImageUrl { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalLoyaltyAppPromotionModel() { }

        public CacheableLocalLoyaltyAppPromotionModel(LoyaltyAppPromotionModel model)
        {
            AppId = model.AppId;
            Id = model.Id;
            LastChangeDate = model.LastChangeDate;
            Status = model.Status;
            Text = model.Text;
            Title = model.Title;
            PromotionUrl = model.PromotionUrl;
            Tags = model.Tags;
            PromotionItems = model.PromotionItems;
            // Every promotion built from a model starts with IsNew set to true, whatever the
            // source holds, while the parameterless constructor leaves it false.
            IsNew = true;
        }
    }
}
