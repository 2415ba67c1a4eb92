/*
 * Result of the menu-flow screen. AddedToCartMenuFlow holds the flow that was added to the cart,
 * or null.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct MenuFlowResultModel
{
    public SolbeLioMenuFlow? AddedToCartMenuFlow { get; }


    public MenuFlowResultModel(SolbeLioMenuFlow? addedToCartMenuFlow)
    {
        AddedToCartMenuFlow = addedToCartMenuFlow;
    }
}
