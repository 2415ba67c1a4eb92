/*
 * Navigation input for the upsell screen, carrying the non-nullable menu flow offered as the
 * upsell.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct MenuFlowUpsellNavigationModel
{
    public SolbeLioMenuFlow UpsellMenuFlow { get; }


    public MenuFlowUpsellNavigationModel(SolbeLioMenuFlow upsellMenuFlow)
    {
        UpsellMenuFlow = upsellMenuFlow;
    }
}
