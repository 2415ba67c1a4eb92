using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Image
{       
    /// <summary>
    /// Simple model with image URI and type (optional)
    /// </summary>   
    public class ImageSimpleUrlModel
    {
        /// <summary>
        /// Image URL
        /// </summary>
        public Uri ImageUrl { get; set; }
        /// <summary>
        /// Can be the following types: Image, Thumbnail, Icon
        /// </summary>
        public ImageType? ImageType { get; set; }
    }

    /// <summary>
    /// Immutable, because it has get-only properties set in the constructor. A null width or height
    /// leaves that dimension unset.
    /// </summary>
    public struct ImageTypeModel
    {
        /// <summary>
        /// Image type paired with optional dimensions.
        /// </summary>
        public ImageType Type { get; }
        public int? Width { get; }
        public int? Height { get; }        
        /// <summary>
        /// Width and height default to null, so an image type can be built without sizes.
        /// </summary>
        public ImageTypeModel(ImageType type, int? width = null, int? height = null)
        {
            Type = type;
            Width = width;
            Height = height;
        }
    }
}
