/*
 * Whether a quantity limit covers a group or one product.
 */
namespace BusinessLogic.Core.Models.Cart
{
    public enum QuantityLimitType
    {
        Group,
        SpecificProduct,
    }
}
