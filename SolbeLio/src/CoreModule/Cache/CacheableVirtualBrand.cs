/*
 * Cached virtual brand and its images. The brand colour is stored as a hex string, and each brand
 * image becomes a CacheableVirtualBrandImage holding its URL as a string and its image type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Models;
using ApiService.DTO.Enums;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableVirtualBrandModel : CacheableItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string BrandColor { get; set; }

        public IEnumerable<CacheableVirtualBrandImage> Images { get; set; }

        public CacheableVirtualBrandModel(SolbeLioVirtualBrand model)

        {
            Id = model.Id;
            Name = model.Name;
            BrandColor = model.BrandColor.ToHex();
            // A null image list becomes an empty sequence. Select is lazy, so the wrappers are
            // built each time Images is enumerated, each with a fresh TimeStamp.
            Images = model.GetBrandImages()
                    ?.Select(x => new CacheableVirtualBrandImage(x)) ??
                Enumerable.Empty<CacheableVirtualBrandImage>();
        }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableVirtualBrandModel()
        { }
    }

    public class CacheableVirtualBrandImage : CacheableItem
    {
        public string ImageUrl { get; set; }

        public BrandImageType ImageType { get; set; }

        public CacheableVirtualBrandImage(SolbeLioVirtualBrandImage model)
        {
            // Null when the source image has no URL.
            ImageUrl = model.ImageUrl?.ToString();
            ImageType = model.ImageType;
        }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableVirtualBrandImage()
        { }
    }
}
