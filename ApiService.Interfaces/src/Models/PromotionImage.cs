/*
 * Holds one promotion image: its Uri, the promotion id and an ImageType kind.
 */
using ApiService.DTO.Enums;
using System;

namespace ApiService.Interfaces.Models
{
    public class PromotionImage
    {
        public Uri Image { get; set; }
        public int PromotionId { get; set; }
        public ImageType Type { get; set; }
    }
}
