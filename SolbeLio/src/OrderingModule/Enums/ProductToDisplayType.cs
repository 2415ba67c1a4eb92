namespace SolbeLio.OrderingModule.Enums;

/// <summary>
/// Defines the source for displayed product.
/// </summary>
public enum ProductToDisplayType
{
    /// <summary>
    /// Starts at 1, so an unset value matches neither source.
    /// </summary>
    Promotion = 1,

    ForYou = 2
}
