using System;
using ApiService.DTO.Product;

using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Product
{
    /// <summary>
    /// Stored category lookup entry, pairing an id with its description.
    /// </summary>
    public class CacheableLocalProductCategoryLookupModel : CacheableItem
    {
        public int Id { get; set; }

        public string Description { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalProductCategoryLookupModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="productCategoryModel">Product category model</param>
        public CacheableLocalProductCategoryLookupModel(ProductCategoryLookupModel productCategoryModel)
        {
            Id = productCategoryModel.Id;
            Description = productCategoryModel.Description;
        }
    }
}
