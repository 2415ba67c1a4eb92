/*
 * Four positional records describe cart changes, each pairing the affected item or items with an
 * integer TotalCount and implementing ICartChangedArgs so that one handler type can receive any of
 * them.
 */
using System.Collections.Generic;
using BusinessLogic.Core.Interfaces;
using NORRATEC.Interfaces;

namespace BusinessLogic.Core.Models.Cart
{
    /// <summary>
    /// Unlike the other three records, this one carries a list of items rather than a single item.
    /// </summary>
    public record CartClearedArgs(IReadOnlyList<INorratecCartItem> ClearedItems, int TotalCount): ICartChangedArgs;

    public record CartItemAddedArgs(INorratecCartItem AddedItem, int TotalCount) : ICartChangedArgs;

    public record CartItemQuantityChanged(INorratecCartItem ChangedItem, int TotalCount): ICartChangedArgs;

    public record CartItemRemovedArgs(INorratecCartItem RemovedItem, int TotalCount) : ICartChangedArgs;
}
