/*
 * Navigation input for a multi-select step inside a menu flow. It bundles the page being shown,
 * the product and the menu flow, none of which is nullable.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct MenuFlowMultiSelectNavigationModel
{
    public SolbeLioMenuFlowPageModel PageModel { get; }
    public SolbeLioMenuFlowProduct Product { get; }
    public SolbeLioMenuFlow MenuFlow { get; }


    public MenuFlowMultiSelectNavigationModel(SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product, SolbeLioMenuFlow menuFlow)
    {
        PageModel = pageModel;
        Product   = product;
        MenuFlow  = menuFlow;
    }
}
