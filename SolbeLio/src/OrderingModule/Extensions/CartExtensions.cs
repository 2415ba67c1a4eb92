/*
 * Removes a menu flow's upsell flow from the cart, then repeats the removal on that upsell's own
 * upsell, so a chain of linked upsells leaves the cart together.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Cart;

namespace SolbeLio.OrderingModule.Extensions;

public static class CartExtensions
{
    public static void TryRemoveUpsell(this NorratecCart cart, INorratecCartItem cartItem)
    {
        if (cartItem is not SolbeLioMenuFlow { UpsellMenuFlow: not null } mainCartItem)
        {
            return;
        }

        // The chain stops at the first upsell that is not in the cart.
        if (!cart.Items.Contains(mainCartItem.UpsellMenuFlow))
        {
            return;
        }

        cart.Remove(mainCartItem.UpsellMenuFlow);
        cart.TryRemoveUpsell(mainCartItem.UpsellMenuFlow);
    }
}
