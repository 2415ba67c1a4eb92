/*
 * A scheduled price set against the original price, with the discount type, an optional discount
 * amount and the menu flow id and name.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ScheduledPriceDetails
{
    public decimal OriginalPrice { get; set; }
    public decimal ScheduledPrice { get; set; }
    public GiveAwayDiscountTypeEnum DiscountType { get; set; }
    public decimal? DiscountAmount { get; set; }
    public int MenuflowID { get; set; }
    public string MenuFlowName { get; set; }
}
