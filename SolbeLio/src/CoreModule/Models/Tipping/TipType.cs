/*
 * Tip kinds, numbered from zero, so Amount is the default value.
 */
namespace SolbeLio.CoreModule.Models.Tipping;

public enum TipType
{
    Amount,
    Percentage
}
