/*
 * Points redeemed from one pool member balance, stored as a points Value and a MoneyValue.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class PointsRedeemedModel
    {
        public long PoolMemberBalanceId { get; set; }
        public decimal Value { get; set; }
        public decimal MoneyValue { get; set; }
    }
}
