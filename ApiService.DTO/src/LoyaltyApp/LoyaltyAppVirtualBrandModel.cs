using System.Collections.Generic;
using ApiService.DTO.Image;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppVirtualBrandModel
    {
        /// <summary>
        /// <see cref="Entities.VirtualBrand.Id"/>
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// <see cref="Entities.VirtualBrand.Name"/>
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// <see cref="Entities.VirtualBrand.BrandColor"/>
        /// </summary>
        public string BrandColor { get; set; }

        /// <summary>
        /// <see cref="Entities.VirtualBrand/"/>
        /// </summary>
        public IEnumerable<VirtualBrandImageModel> Images { get; set; }
    }
}
