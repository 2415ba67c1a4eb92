/*
 * Cart entry view: the kind, text, total price, favourite flag and optional preparation minutes
 * are read-only, and only Quantity can be set.
 */
using BusinessLogic.Core.Enums;
using JetBrains.Annotations;

namespace BusinessLogic.Core.Interfaces
{
    public interface INorratecCartItem
    {
        NorratecCartItemType Type { get; }
        string Name { get; }
        string Description { get; }
        decimal TotalPrice { get; }
        bool IsFavorite { get; }

        int Quantity { get; set; }

        int? PreparationTimeMinutes { get; }
    }
}
