/*
 * Describes a single callout tile by pre-header, header and description text, with any number of
 * images referenced as simple URL models.
 */
using System.Collections.Generic;

using ApiService.DTO.Image;

namespace ApiService.DTO.CallOut
{
    public class LoyaltyAppDashboardCalloutSectionTileModel
    {
        public string CustomerFriendlyPreHeader { get; set; }
        public string CustomerFriendlyHeader { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public IEnumerable<ImageSimpleUrlModel> Images { get; set; }
    }
}
