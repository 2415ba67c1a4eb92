/*
 * Input for a points redemption calculation: an order, plus optional points and money values.
 */
namespace ApiService.DTO.OnlineOrder;

public class CalculatePointsRedemptionCommand
{
    public OnlineOrderBusinessModel Order { get; set; }

    public decimal? GivenPointsValue  { get; set; }
    
    public decimal? GivenMoneyValue  { get; set; }
}
