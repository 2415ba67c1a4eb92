/*
 * Lists transaction amounts, starting as an empty read-only list rather than null.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder;

public class DiscountDollarsPaymentsSummary
{
    public IEnumerable<decimal> Transactions { get; set; } = new List<decimal>().AsReadOnly();
}
