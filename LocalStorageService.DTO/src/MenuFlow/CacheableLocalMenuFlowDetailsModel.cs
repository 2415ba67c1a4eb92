/*
 * Holds a menu flow's details as a CacheableItem for local storage. The converting constructor
 * takes only MenuFlowId, MenuFlowName, OverridePrice, IsInPromotion and Pages from a
 * MenuFlowDetailsModel. The give-away settings, stock, state, tags, customer-facing text,
 * minimum-price fields and customisation flag stay at their type defaults unless set afterwards.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Tags;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.MenuFlow
{
    public class CacheableLocalMenuFlowDetailsModel : CacheableItem
    {
        public int MenuFlowId { get; set; }

        public string MenuFlowName { get; set; }

        /// <summary>
        /// Nullable, so a missing override is kept as null rather than becoming 0.
        /// </summary>
        public decimal? OverridePrice { get; set; }

        public bool GiveAway { get; set; }

        public decimal? GiveAwayValue { get; set; }

        /// <summary>
        /// GiveAwayDiscountType and GiveAwayProductsOrder are non-nullable enums. After the
        /// converting constructor they hold the enum's zero value, since neither is read from the
        /// model.
        /// </summary>
        public GiveAwayDiscountTypeEnum GiveAwayDiscountType { get; set; }

        public int? GiveAwayNumberOfProductsLimit { get; set; }

        public decimal? GiveAwayAmountLimit { get; set; }

        public GiveForFreeOrder GiveAwayProductsOrder { get; set; }

        public bool IsInPromotion { get; set; }

        public bool IsActive { get; set; }

        public string MenuFlowDescription { get; set; }

        public IEnumerable<MenuFlowPage> Pages { get; set; }

        public int? UpsellMenuFlowId { get; set; }

        public string MenuFlowNotes { get; set; }

        public double? StockAmount { get; set; }

        public ProductExclusionState State { get; set; }

        public decimal? Kilojoules { get; set; }

        public IEnumerable<TagModel> DietaryTags { get; set; }

        public string CustomerFriendlyName { get; set; }

        public string CustomerFriendlyDescription { get; set; }

        public bool DisplayMinimumPrice { get; set; }

        public decimal? MinimumPrice { get; set; }

        public bool ForbidRecipeCustomisation { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMenuFlowDetailsModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="model">Menuflow details model</param>
        public CacheableLocalMenuFlowDetailsModel(MenuFlowDetailsModel model)
        {
            // A null model throws NullReferenceException on this first read. Pages is assigned as
            // the model returns it, so null stays null. Its items are MenuFlowPage objects, not
            // CacheableLocalMenuFlowPageModel.
            MenuFlowId = model.MenuFlowId;
            MenuFlowName = model.MenuFlowName;
            OverridePrice = model.OverridePrice;
            IsInPromotion = model.IsInPromotion;
            Pages = model.Pages;
        }
    }
}
