/*
 * Describes one dashboard callout section by customer-facing name and description, holding its
 * tiles as a collection.
 */
using System.Collections.Generic;

namespace ApiService.DTO.CallOut
{
    public class LoyaltyAppDashboardCalloutSectionModel
    {
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public IEnumerable<LoyaltyAppDashboardCalloutSectionTileModel> Tiles { get; set; }
    }
}
