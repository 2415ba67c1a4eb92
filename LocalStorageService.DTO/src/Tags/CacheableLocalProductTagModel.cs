using System;
using ApiService.DTO.Tags;
using Newtonsoft.Json;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Tags
{
    /// <summary>
    /// Stored copy of one tag on one product. The product id is supplied by the caller, so the same
    /// tag appears once per product it is attached to.
    /// </summary>
    public class CacheableLocalProductTagModel : CacheableItem
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long ProductId { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalProductTagModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="tagModel">Tag model</param>
        public CacheableLocalProductTagModel(TagModel tagModel, long productId)
        {
            Id = tagModel.Id;
            Name = tagModel.Name;
            // Comes from the caller, not from the tag model, which keeps a tag that is shared by
            // several products separate for each of them.
            ProductId = productId;
        }
    }
}
