/*
 * Two menu item kinds; Product is zero and so the default.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum OnlineMenuItemType
{
    Product,
    MenuFlow
}
