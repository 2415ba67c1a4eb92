/*
 * Records a recipe change on an order item as a pair of old and new values for both PLU and
 * quantity, linked to the order and to the item.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemModifier
    {
        public long Id { get; set; }
        public long OnlineOrderId { get; set; }
        public long OnlineOrderItemId { get; set; }
        public long RecipeId { get; set; }
        public long NewPlu { get; set; }
        public long OldPlu { get; set; }
        public int NewQty { get; set; }
        public int OldQty { get; set; }
    }
}
