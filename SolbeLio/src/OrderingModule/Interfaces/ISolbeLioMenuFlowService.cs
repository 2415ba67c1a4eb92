/*
 * Menu flow operations scoped by location number and, mostly, order type: building a menu flow
 * from a reward, toggling and reading favourites, and filtering favourites and an order's options
 * against the current menu items. GetFavoriteMenuFlowsAsync returns the type that
 * GetAdjustedFavouriteMenuFlowsAsync takes as its lookup, together with all menu items. Both the
 * reward and the menu flow arguments are nullable.
 */
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioMenuFlowService
{
    /// <summary>
    /// The result is nullable, so callers must check it before use.
    /// </summary>
    Task<SolbeLioMenuFlow?> GetMenuFlowFromRewardAsync(NorratecMenuFlowReward? menuFlowReward, int locationNo,
        int orderTypeId, CancellationToken cancellationToken);

    Task ToggleMenuFlowFavouriteAsync(SolbeLioMenuFlow? menuFlow);
    
    Task<IEnumerable<NorratecFavoriteMenuFlow>> GetFavoriteMenuFlowsAsync(CancellationToken cancellationToken, int locationNo, bool forceRefresh = false);
    
    Task<IEnumerable<SolbeLioMenuFlow>> GetAdjustedFavouriteMenuFlowsAsync(int locationNo,
        int orderTypeId, IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlowsLookup,
        IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken);

    Task<IEnumerable<SolbeLioMenuFlow>> GetAvailableMenuFlowItemsAsync(OnlineOrderBusinessModel order,
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu,
        int locationId,
        int orderTypeId,
        CancellationToken cancellationToken);
}
