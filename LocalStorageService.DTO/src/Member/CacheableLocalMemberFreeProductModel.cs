/*
 * Keeps a member's free product in local storage as a CacheableItem. The converting constructor
 * copies every API-side field from a MemberFreeProductModel. IsNew, IsAvailable and the two image
 * URLs are not part of that copy, so they stay at false and null until something sets them. LiteDB
 * rebuilds stored instances through the parameterless constructor and the property setters.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Member;
using ApiService.DTO.Tags;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Member
{
    public class CacheableLocalMemberFreeProductModel : CacheableItem
    {
        public long FreeProductId { get; set; }
        public long ProductId { get; set; }
        public long? PLU { get; set; }
        public bool IsBirthDayProduct { get; set; }
        public long MemberId { get; set; }
        public DateTime DateIssued { get; set; }
        /// <summary>
        /// ExpiryDate, IsRedeemed and DateRedeemed are nullable, so null is kept distinct from a
        /// real value; DateIssued is not nullable and always holds a date.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        public bool? IsRedeemed { get; set; }
        public DateTime? DateRedeemed { get; set; }
        public int? RedeemedTerminalNo { get; set; }
        public string ProductDescription { get; set; }
        public string POSDisplay { get; set; }
        public int? AvailabilityTemplateId { get; set; }
        public IEnumerable<TagModel> ProductTags { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberFreeProductModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        public CacheableLocalMemberFreeProductModel(MemberFreeProductModel model)
        {
            // A null model throws NullReferenceException here. Each property is set once from the
            // matching model property, so the order of assignments has no effect. ProductTags is
            // taken as the model returns it, so a null there stays null.
            FreeProductId = model.FreeProductId;
            IsBirthDayProduct = model.IsBirthDayProduct;
            MemberId = model.MemberId;
            ProductId = model.ProductId;
            PLU = model.PLU;
            DateIssued = model.DateIssued;
            IsRedeemed = model.IsRedeemed;
            DateRedeemed = model.DateRedeemed;
            RedeemedTerminalNo = model.RedeemedTerminalNo;
            AvailabilityTemplateId = model.AvailabilityTemplateId;
            POSDisplay = model.POSDisplay;
            ExpiryDate = model.ExpiryDate;
            ProductDescription = model.ProductDescription;
            ProductTags = model.ProductTags;
        }

        /// <summary>
        /// Virtual so a subclass can override it. Like IsAvailable, TileImageUrl and HeroImageUrl,
        /// it is not touched by the converting constructor, so these four start as false, false,
        /// null and null.
        /// </summary>
        public virtual bool IsNew { get; set; }
        public bool IsAvailable { get; set; }
        public string TileImageUrl { get; set; }
        public string HeroImageUrl { get; set; }
    }
}
