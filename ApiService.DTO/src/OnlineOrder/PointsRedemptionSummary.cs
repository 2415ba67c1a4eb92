/*
 * Lists points transactions with totals of points and money; the totals start at zero and nothing
 * here computes them from the list.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class PointsRedemptionSummary
    {

        public IEnumerable<PointsTransaction> PointsTransactions { get; set; }
        public decimal PointsSpentTotal { get; set; } = 0;
        public decimal MoneyEquivalentTotal { get; set; } = 0;
    }
}
