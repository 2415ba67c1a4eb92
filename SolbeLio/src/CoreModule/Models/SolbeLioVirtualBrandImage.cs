/*
 * Pairs an image URL with its brand image type. It is built from an API model, whose URL is copied
 * as is, or from a cached record, whose URL string is converted to an absolute Uri.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using System;
using SolbeLio.CoreModule.Cache;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioVirtualBrandImage
    {
        public Uri? ImageUrl { get; }
        public BrandImageType ImageType { get; }

        public SolbeLioVirtualBrandImage(VirtualBrandImageModel model)
        {
            ImageUrl = model.ImageUrl;
            ImageType = model.ImageType;
        }

        public SolbeLioVirtualBrandImage(CacheableVirtualBrandImage model)
        {
            // A null cached URL stays null.
            ImageUrl = model.ImageUrl?.ToUri(UriKind.Absolute);
            ImageType = model.ImageType;
        }
    }
}
