/*
 * Converts an online menu item into an analytics event item with quantity 1 and the given location
 * number. Products use their product id and menu flows use their menu flow id.
 */
using SolbeLio.OrderingModule.Models.OnlineMenu;
using BusinessLogic.Core.Enums;
using MITAREL.Analytics.Abstractions.Models;

namespace SolbeLio.OrderingModule.Extensions;

public static class OnlineMenuItemModelExtensions
{
    /// <summary>
    /// Any other item type throws ArgumentOutOfRangeException, and a missing price is reported as
    /// 0.
    /// </summary>
    public static MitarelAnalyticsEventItemModel ToNorratecAnalyticsEventItemModel(this SolbeLioOnlineMenuItemModel solbeLioOnlineMenuItemModel, int locationNo)
        => new
        (
            solbeLioOnlineMenuItemModel.Type switch
            {
                NorratecCartItemType.Product => solbeLioOnlineMenuItemModel.ProductId,
                NorratecCartItemType.MenuFlow => solbeLioOnlineMenuItemModel.MenuFlowId,
                _ => throw new ArgumentOutOfRangeException(nameof(solbeLioOnlineMenuItemModel.Type), solbeLioOnlineMenuItemModel.Type, $"{solbeLioOnlineMenuItemModel.Type} is not supported"),
            },
            solbeLioOnlineMenuItemModel.ProductName,
            solbeLioOnlineMenuItemModel.Price ?? 0,
            1,
            locationNo
       );
}
