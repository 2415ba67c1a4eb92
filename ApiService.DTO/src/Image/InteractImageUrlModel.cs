/*
 * Holds how one product image is shown: URL, DisplayIndex, an OffsetY and a Rotation that stay
 * null when unset, and the required original width and height.
 */
using System;

namespace ApiService.DTO.Image
{
    public class InteractImageUrlModel
    {
        public Uri ImageUrl { get; set; }
        public long ProductId { get; set; }
        public int DisplayIndex { get; set; }
        public int? OffsetY { get; set; }
        public int? Rotation { get; set; }
        public int OriginalWidth { get; set; }
        public int OriginalHeight { get; set; }
    }
}
