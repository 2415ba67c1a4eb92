/*
 * One loyalty app promotion with a title, text, a status, an optional URL, tags and the promoted
 * items. LastChangeDate reads as DateTime.MinValue if never set, and both lists are null unless
 * assigned.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppPromotionModel
    {
        public int Id { get; set; }
        public int AppId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime LastChangeDate { get; set; }
        public LoyaltyAppContentStatusType Status { get; set; }
        public string PromotionUrl { get; set; }
        public IEnumerable<TagModel> Tags { get; set; }
        public IEnumerable<LoyaltyAppPromotionItemModel> PromotionItems { get; set; }
    }
}
