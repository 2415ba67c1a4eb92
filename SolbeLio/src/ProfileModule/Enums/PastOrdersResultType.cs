/*
 * Result kinds, numbered from zero; None is the default value.
 */
namespace SolbeLio.ProfileModule.Enums;

public enum PastOrdersResultType
{
    None,
    Reorder,
    StartOrder
}
