/*
 * Caches one product shown on an online menu page as a CacheableItem, tagged with the id of the
 * page it appears on. The converting constructor copies every API field from an
 * OnlineMenuProductResponseModel and sets MenuPageId from its second argument. Converting the same
 * product for two pages therefore gives two instances that differ only in MenuPageId.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Dietary;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.Product;
using ApiService.DTO.Tags;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.OnlineMenu
{	
    public class CacheableLocalOnlineMenuProductResponseModel : CacheableItem
    {
        public int Id { get; set; }
        /// <summary>
        /// Plu, MenuFlowId and ProductId are nullable, so an entry can carry any subset of them.
        /// Nothing here requires any one of them to be set.
        /// </summary>
        public long? Plu { get; set; }
        public int? MenuFlowId { get; set; }
        public decimal Price { get; set; }
        public string DisplayName { get; set; }
        public int MinQty { get; set; }
        public int MaxQty { get; set; }
        public int DisplayIndex { get; set; }
        public long? ProductId { get; set; }
        public IEnumerable<DietaryTag> DietaryTags { get; set; }
        public decimal? Kilojoules { get; set; }
        public string PosDisplay { get; set; }
        public string PosDescription { get; set; }
        public ProductExclusionState State { get; set; }
        public double? StockAmount { get; set; }
        public IEnumerable<TagModel> Tags { get; set; }
        public int? ProductCategoryId { get; set; }
        public string ExternalUrl { get; set; }
        public IEnumerable<int> ProductFamilyIds { get; set; }
        public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; }
        public bool CanCustomize { get; set; }
        public bool HasSizeOptions { get; set; }
        public string SizeName { get; set; }
        /// <summary>
        /// MinimumPrice is a non-nullable decimal here, unlike in the menu flow details model, so
        /// it cannot express "no value". DisplayMinimumPrice is copied independently of it.
        /// </summary>
        public bool DisplayMinimumPrice { get; set; }
        public decimal MinimumPrice { get; set; }
		public int MenuPageId { get; set; }
		
		/// <summary>
		///     For LiteDB serialization purposes only
		/// </summary>
		[Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOnlineMenuProductResponseModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="model">Online menu product response model</param>
        public CacheableLocalOnlineMenuProductResponseModel(OnlineMenuProductResponseModel model, int menuPageId)
        {
            // A null model throws NullReferenceException on this first read. Collections such as
            // DietaryTags, Tags and ProductSizeOptions are assigned as received, so null stays
            // null.
            DisplayIndex = model.DisplayIndex;
            DisplayName = model.DisplayName;
            Id = model.Id;
            MenuFlowId = model.MenuFlowId;
            MinQty = model.MinQty;
			MaxQty = model.MaxQty;
            Plu = model.Plu;
            Price = model.Price;
            ProductId = model.ProductId;
            DietaryTags = model.DietaryTags;
            Kilojoules = model.Kilojoules;
            PosDisplay = model.PosDisplay;
            PosDescription = model.PosDescription;
            State = model.State;
            StockAmount = model.StockAmount;
            Tags = model.Tags;
            ProductCategoryId = model.ProductCategoryId;
            ExternalUrl = model.ExternalUrl;
            ProductFamilyIds = model.ProductFamilyIds;
            ProductSizeOptions = model.ProductSizeOptions;
            CanCustomize = model.CanCustomize;
            HasSizeOptions = model.HasSizeOptions;
            SizeName = model.SizeName;
            DisplayMinimumPrice = model.DisplayMinimumPrice;
            MinimumPrice = model.MinimumPrice;
            // Set from the caller's argument; converting with menuPageId 12 sets MenuPageId to 12
            // regardless of anything in the model.
            MenuPageId = menuPageId;
		}
    }
}
