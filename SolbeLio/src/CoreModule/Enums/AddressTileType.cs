/*
 * Kinds of address tile; implicit numbering makes Details 0 and Recent 2.
 */
namespace SolbeLio.CoreModule.Enums;

public enum AddressTileType
{
    Details,
    Suggestion,
    Recent
}
