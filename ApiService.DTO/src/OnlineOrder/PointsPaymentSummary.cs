/*
 * Totals of points spent and their money equivalent, both starting at zero.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class PointsPaymentSummary
    {
        public decimal PointsSpentTotal { get; set; } = 0;
        public decimal MoneyEquivalentTotal { get; set; } = 0;
    }
}
