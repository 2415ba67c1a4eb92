/*
 * Where a quantity falls against its minimum and maximum limits.
 */
namespace BusinessLogic.Core.Models.Cart
{
    public enum QuantityLimitStatus
    {
        BelowMinimumLimit,
        WithinLimits,    
        AboveMaximumLimit
    }
}
