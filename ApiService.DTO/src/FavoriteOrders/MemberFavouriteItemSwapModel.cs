/*
 * Plain holder for replacing ingredient OldPlu with NewPlu; the optional ModifierId and ExtraPrice
 * stay null when unset, and there is no quantity.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemSwapModel
    {
        public long Id { get; set; }
        public long ParentId { get; set; }
        public long OldPlu { get; set; }
        public long NewPlu { get; set; }
        public int? ModifierId { get; set; }
        public decimal? ExtraPrice { get; set; }
    }
}
