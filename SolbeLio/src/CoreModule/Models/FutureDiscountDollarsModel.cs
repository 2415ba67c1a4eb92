/*
 * An immutable pairing of a points amount with a discount-dollar amount, each stored exactly as
 * passed in.
 */
namespace SolbeLio.CoreModule.Models;

public readonly struct FutureDiscountDollarsModel
{
    public decimal Points { get; }
    
    public decimal DiscountDollars { get; }

    public FutureDiscountDollarsModel(decimal points, decimal discountDollars)
    {
        Points = points;
        DiscountDollars = discountDollars;
    }
}
