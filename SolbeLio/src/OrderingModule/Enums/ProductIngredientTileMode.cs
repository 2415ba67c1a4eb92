/*
 * Explicit values; Simple is zero and so the default.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum ProductIngredientTileMode
{
    Simple = 0,
    Advanced = 1
}
