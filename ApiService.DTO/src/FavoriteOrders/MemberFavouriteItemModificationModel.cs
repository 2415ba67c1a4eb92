/*
 * Plain holder for one ingredient modification, shaped exactly like the addition model; the
 * nullable ModifierId and ExtraPrice stay null when unset.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemModificationModel
    {
        public long Id { get; set; }
        public long ParentId { get; set; }
        public long IngredientPlu { get; set; }
        public int? ModifierId { get; set; }
        public decimal? ExtraPrice { get; set; }
        public decimal Qty { get; set; }
    }
}
