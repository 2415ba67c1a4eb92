/*
 * Pairs a location number with its image, held as an ImageUrlModel rather than a Uri.
 */
using ApiService.DTO.Image;

namespace ApiService.Interfaces.Models
{
    public class LocationImage
    {
        public int LocationNo { get; set; }
        public ImageUrlModel Image { get; set; }
    }
}
