/*
 * Turns a menu flow in the cart into the order line sent with an online order, joining the
 * selected products of all its pages into one item list.
 */
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;
using System.Linq;

namespace BusinessLogic.Core.Extensions;

public static partial class NorratecMenuFlowExtensions
{
    /// <summary>
    /// The order line of a menu flow in the cart: its selected products, quantity and price.
    /// </summary>
    public static OnlineOrderMenuFlowActivation ToMenuFlowActivation(this NorratecMenuFlow menuFlow)
    {
        // The flow's TotalPrice serves as the unit price, and Value multiplies it by Quantity,
        // e.g. 7.50 with quantity 2 gives 15.00.
        return new OnlineOrderMenuFlowActivation
        {
            DisplayName = menuFlow.Name,
            DisplayDescription = menuFlow.Description,
            MenuFlowId = menuFlow.Id,
            Quantity = menuFlow.Quantity,
            UnitPrice = menuFlow.TotalPrice,
            Value = menuFlow.TotalPrice * menuFlow.Quantity,
            MenuFlowItems = menuFlow.Pages.SelectMany(page => page.SelectedProducts).ToOnlineOrderMenuFlowItems(),
            SpecialInstructions = menuFlow.SpecialInstructions,
            BrandId = menuFlow.BrandId
        };
    }
}
