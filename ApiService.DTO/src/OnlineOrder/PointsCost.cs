/*
 * Pairs a points amount with its money equivalent; items, ingredients and points transactions use
 * it.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class PointsCost
    {
        public decimal Points { get; set; }
        public decimal MoneyEquivalent { get; set; }
    }
}
