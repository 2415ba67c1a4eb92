namespace ApiService.DTO.OnlineOrder;

/// <summary>
/// An order with the discount dollars amount to apply to it.
/// </summary>
public class DiscountDollarsRequest
{
    /// <summary>
    ///  Returns order and all its relevant data.
    /// </summary>
    public OnlineOrderBusinessModel Basket { get; set; }

    public decimal Amount { get; set; }

    /// <summary>
    /// Both values are set only here; the order is not copied.
    /// </summary>
    public DiscountDollarsRequest(OnlineOrderBusinessModel onlineOrder, decimal discountDollars)
    {
        Basket = onlineOrder;
        Amount = discountDollars;
    }

}
