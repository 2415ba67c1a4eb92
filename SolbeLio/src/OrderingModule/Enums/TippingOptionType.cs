/*
 * Explicit values; Percentage is three, placed after Custom, and Skip is the default.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum TippingOptionType
{
    Skip = 0,
    FixedAmount = 1,
    Custom = 2,
    Percentage = 3
}
