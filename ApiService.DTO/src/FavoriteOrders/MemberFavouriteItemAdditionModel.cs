/*
 * Plain holder for one ingredient addition; ModifierId and ExtraPrice stay null when unset, and
 * the decimal Qty keeps fractional amounts.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemAdditionModel
    {
        public long Id { get; set; }
        public long ParentId { get; set; }
        public long IngredientPlu { get; set; }
        public int? ModifierId { get; set; }
        public decimal? ExtraPrice { get; set; }
        public decimal Qty { get; set; }
    }
}
