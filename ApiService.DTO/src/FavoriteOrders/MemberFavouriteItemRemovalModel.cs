/*
 * Plain holder naming, by PLU, one ingredient to remove; it carries no quantity, modifier or
 * price.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemRemovalModel
    {
        public long Id { get; set; }
        public long ParentId { get; set; }
        public long IngredientPlu { get; set; }
    }
}
