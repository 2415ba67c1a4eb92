/*
 * Tip amount linked to one order through OrderId.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderTipModel
    {
        public long Id { get; set; }
        public long OrderId { get; set; }
        public decimal Amount { get; set; }
    }
}
