/*
 * Caches one product entry of a menu flow page as a CacheableItem, with its ids, prices, quantity
 * limits, schedule, stock state and tags. The converting constructor copies every property from a
 * MenuFlowProduct with no conversion. Several properties carry Newtonsoft.Json JsonProperty names
 * that differ from their C# names. JSON written or read with Newtonsoft therefore uses those keys,
 * while code uses the C# names.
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
    public class CacheableLocalMenuFlowProductModel : CacheableItem
    {
        public string BackgroundColor { get; set; }

        public IEnumerable<TagModel> DietaryTags { get; set; }

        public int? DisplayIndex { get; set; }

        public bool? ExcludeFromSpecialPricing { get; set; }

        public bool HasIngredients { get; set; }

        public bool HasModifiers { get; set; }

        public bool IsInstruction { get; set; }

        public decimal? Kilojoules { get; set; }

        public int? KioskAutoAddQty { get; set; }

        public int? LinksToPage { get; set; }

        public int? MaximumQuantity { get; set; }

        /// <summary>
        /// The JSON key is MenuFlowID, which differs from the property name only by the capital D.
        /// This matters wherever JSON keys are compared case-sensitively.
        /// </summary>
        [JsonProperty("MenuFlowID")]
        public int MenuFlowId { get; set; }

        public int? MinimumQuantity { get; set; }
        
        /// <summary>
        /// OriginalPrice and OverridenPrice are both nullable and copied independently. Nothing in
        /// this class chooses which price applies.
        /// </summary>
        public decimal? OriginalPrice { get; set; }
        
        /// <summary>
        /// The JSON key is OverridedPrice. Renaming the property leaves the key unchanged, but
        /// changing the attribute stops JSON written with this key from mapping.
        /// </summary>
        [JsonProperty("OverridedPrice")]
        public decimal? OverridenPrice { get; set; }

        public int? PageNo { get; set; }

        public int PageProductIdentifier { get; set; }

        /// <summary>
        /// Plu is non-nullable while DefaultSizePlu is nullable, so only the default-size value can
        /// express "none".
        /// </summary>
        public long Plu { get; set; }

        [JsonProperty("DefaultSizePLU")]
        public long? DefaultSizePlu { get; set; }

        public string SimpleName { get; set; }
        
        /// <summary>
        /// Read and written by Newtonsoft.Json under the key PriceSetupPriceLevelID.
        /// </summary>
        [JsonProperty("PriceSetupPriceLevelID")]
        public int? PriceSetupPriceLevelId { get; set; }

        public int ProductCategoryId { get; set; }

        public string ProductDescription { get; set; }

        public IEnumerable<int> ProductFamilyIds { get; set; }

        public long ProductId { get; set; }

        public string ProductName { get; set; }

        public int? Quantity { get; set; }

        /// <summary>
        /// Mapped to the JSON key SchdeduleId exactly as written. The key must keep this spelling
        /// for JSON that uses it to fill ScheduleId.
        /// </summary>
        [JsonProperty("SchdeduleId")]
        public int? ScheduleId { get; set; }

        public ProductExclusionState State { get; set; }

        public double? StockAmount { get; set; }

        /// <summary>
        /// Mapped to the JSON key TemplateMenuflowDataOnlyID, whose casing differs from the
        /// property name.
        /// </summary>
        [JsonProperty("TemplateMenuflowDataOnlyID")]
        public int? TemplateMenuFlowDataOnlyId { get; set; }

        /// <summary>
        /// TerminalsAssignedToSchedule, ProductFamilyIds and the tag sequences are assigned as
        /// received, so a null from the model stays null.
        /// </summary>
        public IEnumerable<int> TerminalsAssignedToSchedule { get; set; }

        public IEnumerable<TagModel> UniversalTags { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMenuFlowProductModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cachebale object
        /// </summary>
        /// <param name="model">Menu flow product</param>
        public CacheableLocalMenuFlowProductModel(MenuFlowProduct model)
        {
            // A null model throws NullReferenceException on this first read. Otherwise each
            // property takes the value of the same-named model property.
            PageProductIdentifier = model.PageProductIdentifier;
            MenuFlowId = model.MenuFlowId;
            ProductId = model.ProductId;
            ProductCategoryId = model.ProductCategoryId;
            ProductFamilyIds = model.ProductFamilyIds;
            PriceSetupPriceLevelId = model.PriceSetupPriceLevelId;
            ProductName = model.ProductName;
            ProductDescription = model.ProductDescription;
            OriginalPrice = model.OriginalPrice;
            OverridenPrice = model.OverridenPrice;
            ExcludeFromSpecialPricing = model.ExcludeFromSpecialPricing;
            LinksToPage = model.LinksToPage;
            Quantity = model.Quantity;
            PageNo = model.PageNo;
            ScheduleId = model.ScheduleId;
            TerminalsAssignedToSchedule = model.TerminalsAssignedToSchedule;
            Plu = model.Plu;
            IsInstruction = model.IsInstruction;
            DisplayIndex = model.DisplayIndex;
            BackgroundColor = model.BackgroundColor;
            MinimumQuantity = model.MinimumQuantity;
            MaximumQuantity = model.MaximumQuantity;
            KioskAutoAddQty = model.KioskAutoAddQty;
            StockAmount = model.StockAmount;
            State = model.State;
            HasIngredients = model.HasIngredients;
            HasModifiers = model.HasModifiers;
            Kilojoules = model.Kilojoules;
            DietaryTags = model.DietaryTags;
            UniversalTags = model.UniversalTags;
            TemplateMenuFlowDataOnlyId = model.TemplateMenuFlowDataOnlyId;
            DefaultSizePlu = model.DefaultSizePlu;
            SimpleName = model.SimpleName;
        }
    }
}
