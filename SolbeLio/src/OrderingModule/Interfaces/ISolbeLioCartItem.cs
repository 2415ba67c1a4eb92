/*
 * Cart item contract that adds whether its quantity can still be raised.
 */
using BusinessLogic.Core.Interfaces;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioCartItem : INorratecCartItem
{
    bool CanIncreaseQuantity { get; }
}
