/*
 * A single decimal amount requested as a discount dollars payment.
 */
namespace ApiService.DTO.OnlineOrder;

public class DiscountDollarsPaymentsRequest
{
    public decimal Amount { get; set; }
}
