/*
 * Pairs a total discountable amount with an unavailability error message.
 */
namespace ApiService.DTO.OnlineOrder;

public class AvailableDiscountDollars
{
    public string DiscountUnavaliableErrorMessage { get; set; }

    public decimal TotalDiscountableAmount { get; set; }
}
