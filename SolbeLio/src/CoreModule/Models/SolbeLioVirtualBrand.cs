/*
 * Builds a display model of a virtual brand from either an API model or a cached record. Each
 * constructor first converts the source's image list, then copies the id and name and parses the
 * brand color. It then picks the main, badge and details image URLs by looking up the first image
 * of each type, so _images must be assigned before those lookups run.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioVirtualBrand
    {
        private readonly IEnumerable<SolbeLioVirtualBrandImage> _images;

        public int Id { get; }
        public string Name { get; }
        public Color BrandColor { get; }
        public Uri? MainImage { get; }
        public Uri? BadgeImage { get; }
        public Uri? DetailsImage { get; }

        public SolbeLioVirtualBrand(LoyaltyAppVirtualBrandModel virtualBrandModel)
        {
            // A null image list becomes an empty sequence, so lookups and GetBrandImages never see
            // null. Select is deferred, so new image objects are created on every enumeration.
            _images = virtualBrandModel.Images?.Select(imageModel => new SolbeLioVirtualBrandImage(imageModel)) ?? Enumerable.Empty<SolbeLioVirtualBrandImage>();

            Id = virtualBrandModel.Id;
            Name = virtualBrandModel.Name;
            // Only a non-empty string matching the hex pattern is parsed; any other value,
            // including null, falls back to Color.Transparent.
            BrandColor = !string.IsNullOrEmpty(virtualBrandModel.BrandColor) && RegexMasks.HexColorRegex.IsMatch(virtualBrandModel.BrandColor) ? virtualBrandModel.BrandColor.FromHex() : Color.Transparent;
            MainImage = GetImageSource(BrandImageType.Main);
            BadgeImage = GetImageSource(BrandImageType.Badge);
            DetailsImage = GetImageSource(BrandImageType.Details);
        }

        public SolbeLioVirtualBrand(CacheableVirtualBrandModel model)
        {
            _images = model.Images?.Select(image => new SolbeLioVirtualBrandImage(image)) ?? Enumerable.Empty<SolbeLioVirtualBrandImage>();

            Id = model.Id;
            Name = model.Name;
            // Unlike the API constructor, the cached color is parsed without the empty or format
            // check.
            BrandColor = model.BrandColor.FromHex();
            MainImage = GetImageSource(BrandImageType.Main);
            BadgeImage = GetImageSource(BrandImageType.Badge);
            DetailsImage = GetImageSource(BrandImageType.Details);
        }

        public IEnumerable<SolbeLioVirtualBrandImage> GetBrandImages() => _images;

        private Uri? GetImageSource(BrandImageType imageType)
        {
            // Returns null when no image has the requested type; if several share a type, the
            // first in source order wins.
            return _images?.FirstOrDefault(image => image.ImageType == imageType)?.ImageUrl;
        }
    }
}
