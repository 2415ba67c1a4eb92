/*
 * Requests payment by points; both amounts are nullable and can be left out.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class PayByPointsCommandModel
    {
        public decimal? PointsAmount { get; set; }
        public decimal? MoneyEquivalent { get; set; }
    }
}
