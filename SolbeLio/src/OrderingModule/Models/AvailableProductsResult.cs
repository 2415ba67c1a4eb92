/*
 * Carries the outcome of matching a past order against the current menu: the cart items still
 * available, and whether any item was unavailable.
 */
using BusinessLogic.Core.Interfaces;

namespace SolbeLio.OrderingModule.Models;

public class AvailableProductsResult
{
    public IEnumerable<INorratecCartItem> AvailableProducts { get; }
    public bool IsAnyItemUnavailable { get; }


    public AvailableProductsResult(IEnumerable<INorratecCartItem> availableProducts, bool isAnyItemUnavailable)
    {
        AvailableProducts     = availableProducts;
        IsAnyItemUnavailable = isAnyItemUnavailable;
    }
}
