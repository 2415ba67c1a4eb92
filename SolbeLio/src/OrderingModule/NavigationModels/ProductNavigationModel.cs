/*
 * Navigation input for the product screen. It has one constructor per source, and each constructor
 * leaves the other source null.
 */
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct ProductNavigationModel
{
    public SolbeLioProduct? Product { get; }
    public SolbeLioOnlineMenuItemModel? MenuItem { get; }
    public ItemPopupMode Mode { get; }


    /// <summary>
    /// Built from a menu item: Product is null and Mode is fixed to New.
    /// </summary>
    public ProductNavigationModel(SolbeLioOnlineMenuItemModel menuItem)
    {
        Product  = null;
        MenuItem = menuItem;
        Mode     = ItemPopupMode.New;
    }


    /// <summary>
    /// Built from an existing product: MenuItem is null and Mode defaults to Edit.
    /// </summary>
    public ProductNavigationModel(SolbeLioProduct product, ItemPopupMode mode = ItemPopupMode.Edit)
    {
        Product  = product;
        MenuItem = null;
        Mode     = mode;
    }
}
