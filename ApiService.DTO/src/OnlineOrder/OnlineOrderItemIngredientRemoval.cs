/*
 * Names an ingredient removed from an order item; it has no price or tax fields and does not
 * implement ITaxableItem.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientRemoval
    {
        public long Id { get; set; }
        public long OrderItemId { get; set; }
        public long IngredientPlu { get; set; }
        public string IngredientName { get; set; }
    }
}
