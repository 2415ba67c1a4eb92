/*
 * Builds the combined favourites list for a location. Favourite products and favourite menu flows
 * are fetched, then adjusted against the current menu items, with both branches running in
 * parallel. The results are merged into one sorted list of cart items. The public entry passes the
 * work to SecureRunAsync together with an empty list as the fallback value. Each branch returns
 * empty if cancellation is seen after its first fetch. The merge step also returns empty if
 * cancellation is requested by the time both branches finish.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.OrderingModule.Services;

public class SolbeLioFavoritesService : BaseService, ISolbeLioFavoritesService
{
    private readonly ISolbeLioProductService _productService;
    private readonly ISolbeLioMenuFlowService _menuFlowService;

    public SolbeLioFavoritesService(ISolbeLioProductService productService, ISolbeLioMenuFlowService menuFlowService, IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper, IRequestHandler requestHandler) : base(logger, norratecInternetConnectionHelper,
        requestHandler)
    {
        _productService = productService;
        _menuFlowService = menuFlowService;
    }

    public Task<IReadOnlyList<INorratecCartItem>> GetFavoritesAsync(int locationNo, int orderTypeId, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, CancellationToken cancellationToken)
    {
        // The second argument is the fallback value handed to SecureRunAsync alongside the work
        // delegate.
        return SecureRunAsync(() => InternalGetFavoritesAsync(locationNo, orderTypeId, allItemsFromMenu, cancellationToken), Enumerable.Empty<INorratecCartItem>().ToReadOnlyList());
    }

    private async Task<IReadOnlyList<INorratecCartItem>> InternalGetFavoritesAsync(int locationNo, int orderTypeId, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, CancellationToken cancellationToken)
    {
        // Materialises the menu items once, so both parallel branches filter the same snapshot
        // instead of each enumerating the caller's sequence.
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenuList = allItemsFromMenu.ToList();

        // Both tasks are started here before any await, so the product and menu flow fetches run
        // concurrently.
        Task<IEnumerable<SolbeLioProduct>> productTask = GetRefreshedFavouriteProductsAsync(locationNo, allItemsFromMenuList, cancellationToken);
        Task<IEnumerable<SolbeLioMenuFlow>> menuFlowTask = GetRefreshedFavouriteMenuFlowAsync(locationNo, orderTypeId, allItemsFromMenuList, cancellationToken);

        await Task.WhenAll(productTask, menuFlowTask);

        //for not to cancel request shortly
        if (cancellationToken.IsCancellationRequested)
        {
            return Enumerable.Empty<INorratecCartItem>().ToReadOnlyList();
        }

        var products = await productTask;
        // Only products that implement INorratecCartItem are kept; others are silently dropped.
        var castedProducts = products.OfType<INorratecCartItem>();

        var menuFlows = await menuFlowTask;

        // Items are sorted by Type descending, then by Name ascending, so the type with the higher
        // enum value comes first. For example, two items of the same type named "B" and "A" come
        // out as "A", "B".
        return castedProducts.Concat(menuFlows)
                             .OrderByDescending(favourite => favourite.Type)
                             .ThenBy(favourite => favourite.Name)
                             .ToReadOnlyList();
    }

    /// <summary>
    /// Fetches the favourite products for the location. The product service then adjusts them
    /// against the menu items of type Product only, and the result is materialised with ToList.
    /// </summary>
    private async Task<IEnumerable<SolbeLioProduct>> GetRefreshedFavouriteProductsAsync(int locationNo, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, CancellationToken cancellationToken)
    {
        var favouriteProducts = await _productService.GetFavoriteProductsAsync(cancellationToken, locationNo: locationNo);
        // If cancellation arrives between the two service calls, the adjustment is skipped and an
        // empty sequence is returned.
        if (cancellationToken.IsCancellationRequested)
        {
            return Enumerable.Empty<SolbeLioProduct>();
        }

        return (await _productService.GetAdjustedFavouriteProductsAsync(locationNo, favouriteProducts, allItemsFromMenu
                                                                                                            .Where(menuItem => menuItem.Type == NorratecCartItemType.Product), cancellationToken))
               .ToList();
    }

    /// <summary>
    /// Follows the same flow as the product branch, but also passes orderTypeId and keeps only menu
    /// items of type MenuFlow.
    /// </summary>
    private async Task<IEnumerable<SolbeLioMenuFlow>> GetRefreshedFavouriteMenuFlowAsync(int locationNo, int orderTypeId, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, CancellationToken cancellationToken)
    {
        var favouriteMenuFlows = await _menuFlowService.GetFavoriteMenuFlowsAsync(cancellationToken, locationNo: locationNo);
        if (cancellationToken.IsCancellationRequested)
        {
            return Enumerable.Empty<SolbeLioMenuFlow>();
        }

        return (await _menuFlowService.GetAdjustedFavouriteMenuFlowsAsync(locationNo, orderTypeId, favouriteMenuFlows, allItemsFromMenu.Where(menuItem => menuItem.Type == NorratecCartItemType.MenuFlow), cancellationToken))
               .ToList();
    }
}
