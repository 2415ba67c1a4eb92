using System;

namespace ApiService.DTO.Image
{
    /// <summary>
    /// Image with url
    /// </summary>
    public class ImageUrlModel
    {
        /// <summary>
        /// Image id
        /// </summary>
        public long? ImageId { get; set; }

        /// <summary>
        /// Optional parent id
        /// </summary>
        public long? ParentId { get; set; }

        /// <summary>
        /// Image Url
        /// </summary>
        public Uri ImageUrl { get; set; }
    }
}
