/*
 * Dashboard section with a customer-facing name and description, plus a read-only list of tiles
 * that is null unless assigned.
 */
using System.Collections.Generic;


namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppDashboardForYouSectionModel
    {
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public IReadOnlyList<LoyaltyAppDashboardForYouSectionTileModel> Tiles { get; set; }
    }
}
