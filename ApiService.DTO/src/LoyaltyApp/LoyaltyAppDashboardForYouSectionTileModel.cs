/*
 * One tile of a dashboard section. DisplayIndex, VirtualLocationNo, MenuFlowId and ProductId are
 * all nullable, so any of them may be absent. Images and DietaryTags stay null unless set.
 */
using ApiService.DTO.Image;
using System.Collections.Generic;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppDashboardForYouSectionTileModel
    {
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public int? DisplayIndex { get; set; }
        public int? VirtualLocationNo { get; set; }
        public int? MenuFlowId {get; set;}
        public int? ProductId {get; set;}
        public IReadOnlyList<ImageSimpleUrlModel> Images { get; set; }
        public IEnumerable<LoyaltyAppDietaryTag> DietaryTags { get; set; }
    }
}
