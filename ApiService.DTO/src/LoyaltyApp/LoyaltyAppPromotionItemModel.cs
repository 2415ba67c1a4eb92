using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;


namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Represents a product assigned to LoyatlyAppPromotion
    /// </summary>
    public class LoyaltyAppPromotionItemModel
    {
        /// <summary>
        /// If MenuFlowId is null, ProductId not null and ProductPlu not null - represents a product which was restored from default location_no = 0 virtual location menu
        /// if MenuFlowId not null, ProductId not null and ProductPlu not null - represents a product restored from a virtual menu which can be used for Most popular and Featured sections in the App.
        /// </summary>
        public int? MenuFlowId { get; set; }
        /// <summary>
        /// Pre-set tagds
        /// </summary>
        public IEnumerable<TagModel> DietaryTags { get; set; }
        /// <summary>
        /// Menu Flow Page Display
        /// </summary>
        public string PosDisplay { get; set; }
        /// <summary>
        /// Menu Flow Page Description
        /// </summary>
        public string PosDescription { get; set; }
        /// <summary>
        /// Calories
        /// </summary>
        public decimal? Kilojoules { get; set; }
        /// <summary>
        /// Other tags
        /// </summary>
        public IEnumerable<TagModel> Tags { get; set; }
        /// <summary>
        /// Undocumented, and may be null.
        /// </summary>
        public string ExternalUrl { get; set; }

        /// <summary>
        /// Price
        /// </summary>
        public decimal? Price { get; set; }

        /// <summary>
        /// Product Stock Amount
        /// </summary>
        public double? StockAmount { get; set; }

        /// <summary>
        /// Value from ExclusionState
        /// </summary>
        public ProductExclusionState State { get; set; }
        /// <summary>
        /// These three ids are nullable, and the MenuFlowId summary above tells their combinations
        /// apart. Null ProductId and ProductPlu fall outside both described cases.
        /// </summary>
        public long? ProductId { get; set; }
        /// <summary>
        /// Category reference for the product, nullable like the ids around it.
        /// </summary>
        public int? ProductCategoryId { get; set; }
        /// <summary>
        /// PLU code. Both described cases need it to be non-null.
        /// </summary>
        public long? ProductPlu { get; set; }

        /// <summary>
        /// <see cref="Product.ProductFamilyIds"/>
        /// </summary>
        public IEnumerable<int> ProductFamilyIds { get; set; }

        /// <summary>
        /// Is Menu Flow page with this product customizable
        /// </summary>
        public bool CanCustomize { get; set; }
        /// <summary>
        /// Product has an OptionGroup set to make choices on that product
        /// </summary>
        public bool HasSizeOptions { get; set; }
    }
}
