/*
 * Cart-change event arguments carrying a sale discount reward and a total count.
 */
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Interfaces;



namespace BusinessLogic.Core.Models.Cart;

public record SaleDiscountAddedArgs(NorratecSaleDiscountReward SaleDiscountReward, int TotalCount) : ICartChangedArgs
{
    /// <summary>
    /// Set from the positional parameter; init still allows changes through with-expressions.
    /// </summary>
    public NorratecSaleDiscountReward SaleDiscountReward { get; init; } = SaleDiscountReward;
    public int TotalCount { get; init; } = TotalCount;
}
