/*
 * Links a product id to its image address as a Uri.
 */
using System;

namespace ApiService.Interfaces.Models
{
    public class ProductImage
    {
        public int ProductId { get; set; }
        public Uri ImageUrl { get; set; }
    }
}
