/*
 * Discount dollars for one online order item: value and amount applied.
 */
namespace ApiService.DTO.OnlineOrder;

public class DiscountDollarsModel
{
    public int Id { get; set; }

    public long OnlineOrderItemId { get; set; }

    public decimal Value { get; set; }

    public decimal AmountApplied { get; set; }
}
