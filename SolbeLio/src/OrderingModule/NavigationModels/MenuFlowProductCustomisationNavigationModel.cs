/*
 * Navigation input for customising a product within a menu flow: the page, the product, the flow,
 * and an IsEdit flag. The flag defaults to false, so callers pass true only when editing.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct MenuFlowProductCustomisationNavigationModel
{
    public SolbeLioMenuFlowPageModel PageModel { get; }
    public SolbeLioMenuFlowProduct Product { get; }
    public SolbeLioMenuFlow MenuFlow { get; }
    public bool IsEdit { get; }


    public MenuFlowProductCustomisationNavigationModel(SolbeLioMenuFlowPageModel pageModel, SolbeLioMenuFlowProduct product, SolbeLioMenuFlow menuFlow, bool isEdit = false)
    {
        PageModel = pageModel;
        Product   = product;
        MenuFlow  = menuFlow;
        IsEdit    = isEdit;
    }
}
