/*
 * Navigation input for the menu-flow screen. Each of its two constructors sets either the menu
 * item or the flow and leaves the other null.
 */
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct MenuFlowNavigationModel
{
    public SolbeLioOnlineMenuItemModel? SolbeLioOnlineMenuItemModel { get; }
    public SolbeLioMenuFlow? MenuFlow { get; }
    public ItemPopupMode Mode { get; }


    /// <summary>
    /// Starting from a menu item leaves MenuFlow null and fixes Mode to New.
    /// </summary>
    public MenuFlowNavigationModel(SolbeLioOnlineMenuItemModel solbeLioOnlineMenuItemModel)
    {
        SolbeLioOnlineMenuItemModel = solbeLioOnlineMenuItemModel;
        MenuFlow                = null;
        Mode                    = ItemPopupMode.New;
    }


    /// <summary>
    /// Starting from an existing flow leaves the menu item null. Mode defaults to Edit, but callers
    /// may pass another mode.
    /// </summary>
    public MenuFlowNavigationModel(SolbeLioMenuFlow menuFlow, ItemPopupMode mode = ItemPopupMode.Edit)
    {
        MenuFlow  = menuFlow;
        SolbeLioOnlineMenuItemModel = null;
        Mode      = mode;
    }
}
