using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Image
{
    /// <summary>
    /// Information about an image for a virtual brand
    /// </summary>
    public class VirtualBrandImageModel
    {
        /// <summary>
        /// URL reference to the image
        /// </summary>
        public Uri ImageUrl { get; set; }

        /// <summary>
        /// The type of Brand Image this is (MELLANIA Logo, Main Screen Background, Featured Item Background)
        /// </summary>
        public BrandImageType ImageType { get; set; }
    }
}
