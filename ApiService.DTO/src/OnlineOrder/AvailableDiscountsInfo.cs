/*
 * Holds the available discount dollars details in one container.
 */
namespace ApiService.DTO.OnlineOrder;

public class AvailableDiscountsInfo
{
    public AvailableDiscountDollars DiscountDollars { get; set;}
}
