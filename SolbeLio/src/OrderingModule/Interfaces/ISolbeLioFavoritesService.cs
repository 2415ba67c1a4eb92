/*
 * Gets favourites as cart items for a location and order type, matched against the menu items
 * passed in.
 */
using BusinessLogic.Core.Interfaces;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioFavoritesService
{
    Task<IReadOnlyList<INorratecCartItem>> GetFavoritesAsync(int locationNo, int orderTypeId,
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, CancellationToken cancellationToken);
}
