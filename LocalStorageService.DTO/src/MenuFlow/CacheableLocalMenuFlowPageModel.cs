/*
 * Caches one page of a menu flow as a CacheableItem. The converting constructor copies the page
 * number, name, quantity limits, special-price and price-change settings, Products and
 * HideFromKiosk from a MenuFlowPage. PageIdentifier, PageDescription, PageMode, IsUpsell,
 * UpsellText, AutoAddItems, ExcludeFromGiveAway, UniversalTags, MenuFowTemplateId and DisplayStyle
 * are not copied and keep their defaults.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Tags;
using Newtonsoft.Json;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.MenuFlow
{
    public class CacheableLocalMenuFlowPageModel : CacheableItem
    {
        public int PageIdentifier { get; set; }

        public int? PageNo { get; set; }

        public string PageName { get; set; }

        public string PageDescription { get; set; }

        public short PageMode { get; set; }

        /// <summary>
        /// PageMinQuantity and PageMaxQuantity are nullable, so null is kept distinct from 0.
        /// Nothing here checks that the minimum does not exceed the maximum.
        /// </summary>
        public int? PageMinQuantity { get; set; }

        public int? PageMaxQuantity { get; set; }

        public int SpecialPriceQuantity { get; set; }

        public decimal SpecialPrice { get; set; }

        public SpecialPriceSelectionRule SpecialPriceSelection { get; set; }

        public PriceChangeMode PriceChangeMode { get; set; }

        public decimal? PriceChangeValue { get; set; }

        public bool IsUpsell { get; set; }

        public string UpsellText { get; set; }

        public bool HideFromKiosk { get; set; }

        public bool AutoAddItems { get; set; }

        public bool ExcludeFromGiveAway { get; set; }

        public IEnumerable<MenuFlowProduct> Products { get; set; }

        public IEnumerable<TagModel> UniversalTags { get; set; }

        /// <summary>
        /// Newtonsoft.Json reads and writes this property under the key MenuflowTemplateID, so JSON
        /// carrying that key fills MenuFowTemplateId. Changing the attribute stops existing JSON
        /// with that key from mapping.
        /// </summary>
        [JsonProperty("MenuflowTemplateID")]
        public int? MenuFowTemplateId { get; set; }

        public DisplayGroupDisplayStyle DisplayStyle { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMenuFlowPageModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cachebe object
        /// </summary>
        /// <param name="model">Menu flow page model</param>
        public CacheableLocalMenuFlowPageModel(MenuFlowPage model)
        {
            // A null model throws NullReferenceException here. Products is assigned as received
            // and holds MenuFlowProduct items, not CacheableLocalMenuFlowProductModel ones.
            PageNo = model.PageNo;
            PageName = model.PageName;
            PageMinQuantity = model.PageMinQuantity;
            PageMaxQuantity = model.PageMaxQuantity;
            SpecialPriceQuantity = model.SpecialPriceQuantity;
            SpecialPrice = model.SpecialPrice;
            SpecialPriceSelection = model.SpecialPriceSelection;
            PriceChangeMode = model.PriceChangeMode;
            PriceChangeValue = model.PriceChangeValue;
            Products = model.Products;
            HideFromKiosk = model.HideFromKiosk;
        }
    }
}
