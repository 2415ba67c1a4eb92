/*
 * Builds SolbeLioProduct objects, with their size variants and ingredients, from menu items,
 * menu-flow products, upsells, rewards, stored favourites and existing online-order items, and
 * adds or removes favourites. Each public entry point hands its work to a private worker through
 * the base class's SecureRunAsync. Every recipe fetch goes through the id-based
 * GetProductsWithIngredientsAsync, which sends the current order type from the shared
 * SolbeLioCurrentOrder and turns a cancelled or empty response into an empty list. After building
 * products, most paths start image loading with FireTaskAndForget and do not wait for it, so
 * callers can get products back before their images arrive.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Product;
using ApiService.Interfaces;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Subjects;
using BusinessLogic.Core.Models.Rewards;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace SolbeLio.OrderingModule.Services;

public class SolbeLioProductService(
    IMitarelLogger logger,
    IMitarelInternetConnectionHelper internetConnectionHelper,
    IRequestHandler requestHandler,
    IProductService productService,
    FavouriteProductsAssignment favouriteProductsAssignment,
    DeleteFavouriteProductAssignment deleteFavouriteProductAssignment,
    AddFavouriteProductAssignment addFavouriteProductAssignment,
    ISolbeLioImageService solbeLioImageService,
    IAsyncHelper asyncHelper,
    SolbeLioCurrentOrder solbeLioCurrentOrder,
    SolbeLioOnlineMenusSubject solbeLioOnlineMenusSubject) : BaseService(logger, internetConnectionHelper, requestHandler),
    ISolbeLioProductService
{
    private readonly IProductService _productService = productService;
    private readonly FavouriteProductsAssignment _favouriteProductsAssignment = favouriteProductsAssignment;
    private readonly DeleteFavouriteProductAssignment _deleteFavouriteProductAssignment = deleteFavouriteProductAssignment;
    private readonly AddFavouriteProductAssignment _addFavouriteProductAssignment = addFavouriteProductAssignment;
    private readonly ISolbeLioImageService _solbeLioImageService = solbeLioImageService;
    private readonly IAsyncHelper _asyncHelper = asyncHelper;
    /// <summary>
    /// Only OrderType is read from the current order, at each fetch, so recipe results follow
    /// whatever order type is set at call time.
    /// </summary>
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder = solbeLioCurrentOrder;

    /// <summary>
    /// Builds one product for a menu item, requesting the item's own product id together with all
    /// of its size-option ids.
    /// </summary>
    public Task<SolbeLioProduct?> GetProductWithIngredientsAsync(int locationNo, SolbeLioOnlineMenuItemModel menuItem, CancellationToken cancellationToken) =>
        SecureRunAsync(() => InternalGetProductWithIngredientsAsync(locationNo, menuItem, cancellationToken), null);

    /// <summary>
    /// Builds one product for a menu-flow product from the single recipe fetched for its Id.
    /// </summary>
    public Task<SolbeLioProduct?> GetProductWithIngredientsAsync(int locationNo, SolbeLioMenuFlowProduct menuFlowProduct, CancellationToken cancellationToken) =>
        SecureRunAsync(() => InternalGetProductWithIngredientsAsync(locationNo, menuFlowProduct, cancellationToken), null);

    /// <summary>
    /// Finds the reward's product on the loaded online menus and builds it the same way as a menu
    /// item; no matching menu item gives null.
    /// </summary>
    public Task<SolbeLioProduct?> GetProductRewardAsync(NorratecProductReward reward, int locationNo, CancellationToken cancellationToken) =>
        SecureRunAsync(() => InternalGetProductRewardAsync(reward, locationNo, cancellationToken), null);

    /// <summary>
    /// Builds one product for each recipe returned for the upsells' product ids.
    /// </summary>
    public Task<IReadOnlyCollection<SolbeLioProduct>> GetProductsWithIngredientsAsync(int locationNo, IEnumerable<SolbeLioUpsellProduct> upsells, CancellationToken cancellationToken) =>
        SecureRunAsync(() => InternalGetProductsWithIngredientsAsync(upsells, locationNo, cancellationToken), null);

    /// <summary>
    /// Rebuilds plain order items, leaving out upsell and menu-flow items, as cart products using
    /// only the sizes still available at the location.
    /// </summary>
    public Task<IEnumerable<INorratecCartItem?>> GetAvailableProductsAsync(OnlineOrderBusinessModel order, IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, int locationId, CancellationToken cancellationToken) =>
        SecureRunAsync(() => InternalGetAvailableProductsAsync(order, allItemsFromMenu, locationId, cancellationToken), null);

    public Task<IEnumerable<SolbeLioProduct>> GetProductsWithIngredientsAsync(int locationNo, IEnumerable<SolbeLioMenuFlowProduct> menuFlowProducts, CancellationToken cancellationToken) =>
        SecureRunAsync(() => InternalGetProductsWithIngredientsAsync(locationNo, menuFlowProducts, cancellationToken), null);

    /// <summary>
    /// Adds or removes the favourite depending on the product's current IsFavorite flag.
    /// </summary>
    public async Task ToggleProductFavouriteAsync(SolbeLioProduct product) => await SecureRunAsync(() => InternalToggleProductFavouriteAsync(product));

    /// <summary>
    /// Unlike the other members, this calls the assignment directly, with no SecureRunAsync around
    /// it; forceRefresh is passed through unchanged.
    /// </summary>
    public async Task<IEnumerable<NorratecFavoriteProduct>?> GetFavoriteProductsAsync(CancellationToken cancellationToken,
        int locationNo, bool forceRefresh = false) => await _favouriteProductsAssignment.GetFavouriteProductsAsync(cancellationToken, locationNo, forceRefresh);

    /// <summary>
    /// The empty sequence is handed to SecureRunAsync as this call's fallback value.
    /// </summary>
    public async Task<IEnumerable<SolbeLioProduct?>> GetAdjustedFavouriteProductsAsync(int locationNo, IEnumerable<NorratecFavoriteProduct> favouriteProductsLookup, IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken) =>
        await SecureRunAsync(() => InternalGetAdjustedFavouriteProductsAsync(locationNo, favouriteProductsLookup, allMenuItems, cancellationToken), Enumerable.Empty<SolbeLioProduct>());

    public async Task<IList<ProductRecipeModel>> GetProductsWithIngredientsAsync(IEnumerable<long> productIds,
        int locationNo, CancellationToken cancellationToken)
    {
        // OrderType may be unset, in which case a null order type id is sent with the request.
        var result = await _productService.GetProductsWithIngredientsAsync(productIds, locationNo, cancellationToken, _solbeLioCurrentOrder.OrderType?.Id);

        // Cancellation is checked after the call returns, so a cancelled request gives an empty
        // list even when data came back.
        if (cancellationToken.IsCancellationRequested || result.Response.IsNullOrEmpty())
        {
            return new List<ProductRecipeModel>();
        }

        return result.Response.ToList();
    }

    private async Task<IReadOnlyCollection<SolbeLioProduct>> InternalGetProductsWithIngredientsAsync(IEnumerable<SolbeLioUpsellProduct> upsells, int locationNo, CancellationToken cancellationToken)
    {
        var upsellsList = upsells.ToList();
#pragma warning disable CS8603 // Possible null reference return.
        // Requests one recipe per upsell product id; duplicate ids are sent as they are.
        var productSizesResult = await GetProductsWithIngredientsAsync(upsellsList.Select(upsell => upsell.NorratecUpsellProduct.ProductId), locationNo, cancellationToken);
#pragma warning restore CS8603 // Possible null reference return.

        return productSizesResult.IsNullOrEmpty()
            ? Enumerable.Empty<SolbeLioProduct>().ToReadOnlyList()
            : productSizesResult.Select(response =>
            {
                // Each returned recipe is paired with the first upsell that has the same product
                // id, so upsells with no returned recipe are left out of the result.
                var upsell = upsellsList.First(upsell => upsell.NorratecUpsellProduct.ProductId == response.ProductId);
                return new SolbeLioProduct(response, upsell);
            }).ToReadOnlyList();
    }

    /// <summary>
    /// The reward's product is built from the first menu item that sells it, so it has that
    /// item's sizes and ingredients.
    /// </summary>
    private async Task<SolbeLioProduct?> InternalGetProductRewardAsync(NorratecProductReward reward, int locationNo, CancellationToken cancellationToken)
    {
        // Searches every loaded online menu in order and takes the first item across all of them
        // whose ProductId equals the reward's.
        var menuItem = solbeLioOnlineMenusSubject.Value
            .SelectMany(onlineMenu => onlineMenu.AllItems)
            .FirstOrDefault(item => item.ProductId == reward.ProductId);

        return menuItem is null ? null : await InternalGetProductWithIngredientsAsync(locationNo, menuItem, cancellationToken);
    }

    private async Task<SolbeLioProduct?> InternalGetProductWithIngredientsAsync(int locationNo, SolbeLioOnlineMenuItemModel menuItem, CancellationToken cancellationToken)
    {
        // A null ProductSizeOptions counts as no sizes. For example, sizes 11 and 12 with
        // ProductId 12 give [11, 12, 12], which Distinct reduces to [11, 12] before the request.
        var productIds =
            (menuItem.ProductSizeOptions?.Select(sizeOption => sizeOption.ProductId) ?? new List<long>())
            .Append(menuItem.ProductId)
            .ToList();
        var productSizesResult = await GetProductsWithIngredientsAsync(productIds.Distinct(), locationNo, cancellationToken);

        // Returns null unless the item's own ProductId came back, even if recipes for other sizes
        // did.
        if (productSizesResult.IsNullOrEmpty() || productSizesResult.All(productSize => productSize.ProductId != menuItem.ProductId))
        {
            return null;
        }

        var product = new SolbeLioProduct(productSizesResult, menuItem);

        // The image load reuses the caller's token and is not awaited.
        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetProductImagesAsync(product, cancellationToken));

        return product;
    }

    private async Task<IEnumerable<SolbeLioProduct>> InternalGetProductsWithIngredientsAsync(int locationNo,
        IEnumerable<SolbeLioMenuFlowProduct> menuFlowProducts, CancellationToken cancellationToken)
    {
        var menuFlowProductsList = menuFlowProducts.ToList();
        // Recipes are requested by menu-flow product Id, but the join below pairs them by PLU.
        var productSizesResult = await GetProductsWithIngredientsAsync(menuFlowProductsList.Select(product => product.Id).Distinct(), locationNo, cancellationToken);

        if (productSizesResult.IsNullOrEmpty())
        {
            return Enumerable.Empty<SolbeLioProduct>();
        }

        // Inner join on PLU: a menu-flow product with no recipe of the same PLU is dropped, and
        // one that matches two recipes yields two products.
        var products = menuFlowProductsList.Join(productSizesResult,
                menuFlowProduct => menuFlowProduct.Plu,
                product => product.Plu,
                (menuFlowProduct, product) => new SolbeLioProduct(product, menuFlowProduct))
            .ToList();

        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetProductsImagesAsync(products, cancellationToken));

        return products;
    }

    private async Task<SolbeLioProduct?> InternalGetProductWithIngredientsAsync(int locationNo, SolbeLioMenuFlowProduct menuFlowProduct, CancellationToken cancellationToken)
    {
        // Only one id is requested, so the first recipe returned is taken as the product's recipe.
        var productSizesResult = await GetProductsWithIngredientsAsync(new List<long> { menuFlowProduct.Id }, locationNo, cancellationToken);

        if (productSizesResult.IsNullOrEmpty())
        {
            return null;
        }

        var product = new SolbeLioProduct(productSizesResult.First(), menuFlowProduct);

        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetProductImagesAsync(product, cancellationToken));

        return product;
    }

    private async Task InternalToggleProductFavouriteAsync(SolbeLioProduct product)
    {
        if (product.IsFavorite)
        {
            await _deleteFavouriteProductAssignment.DeleteFavouriteProductAsync(product);
        }
        else
        {
            await _addFavouriteProductAssignment.AddFavouriteProductAsync(product);
        }
    }

    private async Task<IEnumerable<SolbeLioProduct?>> InternalGetAdjustedFavouriteProductsAsync(int locationNo, IEnumerable<NorratecFavoriteProduct> favouriteProductsLookup, IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken)
    {
        // With no menu items there is nothing to match favourites against, so no request is made.
        if (allMenuItems.IsNullOrEmpty())
        {
            return Enumerable.Empty<SolbeLioProduct>();
        }

        // The lookup is read twice, once to pick menu items and once to configure the results, so
        // it is put into a list first.
        var favouriteProductsLookupList = favouriteProductsLookup.ToList();
        var productsToAdjust = await GetFavouriteProductsToAdjustAsync(locationNo, favouriteProductsLookupList, allMenuItems, cancellationToken);
        var productsToAdjustList = productsToAdjust.ToList();

        // An empty result here means no favourite matched a menu item, or no recipes came back for
        // those that did.
        if (cancellationToken.IsCancellationRequested || !productsToAdjustList.Any())
        {
            return Enumerable.Empty<SolbeLioProduct>();
        }

        // Each favourite goes to the first built product whose own PLU or any size PLU equals the
        // favourite's PLU. For example, favourites with PLUs A and B both land on the product with
        // PLU A when B is one of its sizes, each through its own Copy() call.
        var products = favouriteProductsLookupList
            .Select(favouriteProductLookup =>
                (favouriteProductLookup, ProductToAdjust: productsToAdjustList.Find(
                    productToAdjust =>
                        productToAdjust.SizingOptions.Select(sizingOption => sizingOption.Plu)
                            .Append(productToAdjust.Plu).Distinct().Contains(favouriteProductLookup.Plu)
                )?.Copy()))
            .Where(tuple => tuple.ProductToAdjust is not null)
            .Select(tuple =>
            {
                // The Where above removes null matches, so ProductToAdjust is set here.
                tuple.ProductToAdjust!.FillFavouriteProductConfiguration(tuple.favouriteProductLookup);

                return tuple.ProductToAdjust;
            }).OfType<SolbeLioProduct>().ToList();

        // Images are requested for the configured copies, which are the objects returned to the
        // caller.
        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetProductsImagesAsync(products, cancellationToken));

        return products;
    }

    private async Task<IEnumerable<SolbeLioProduct>> GetFavouriteProductsToAdjustAsync(int locationNo, IEnumerable<NorratecFavoriteProduct> favouriteProductsLookup, IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems, CancellationToken cancellationToken)
    {
        var allMenuItemsList = allMenuItems.ToList();
        var itemsToGetResultsFor = favouriteProductsLookup
            .Select(favouriteProductLookup =>
            {
                // A menu item whose own PLU matches is used first; otherwise the first item with a
                // size option of that PLU is used. For example, a favourite with PLU B matches
                // item A through its size option B when no item has PLU B itself.
                var itemMatchedByPlu = allMenuItemsList.Find(item => item.Plu == favouriteProductLookup.Plu);

                if (itemMatchedByPlu is not null)
                {
                    return itemMatchedByPlu;
                }

                return allMenuItemsList.Find(x =>
                    x.ProductSizeOptions.Any(sizingOption => sizingOption.Plu == favouriteProductLookup.Plu));
            })
            .Where(matchedMenuItem => matchedMenuItem is not null).ToList();

        // With no matched menu items the recipe request is skipped; the Where above ensures the
        // list holds no nulls, hence the null-forgiving operator.
        return !itemsToGetResultsFor.Any()
            ? Enumerable.Empty<SolbeLioProduct>()
            : await InternalGetProductsWithIngredientsAsync(locationNo, itemsToGetResultsFor!, cancellationToken);
    }

    private async Task<IEnumerable<SolbeLioProduct>> InternalGetProductsWithIngredientsAsync(int locationNo, IEnumerable<SolbeLioOnlineMenuItemModel> menuItems, CancellationToken cancellationToken)
    {
        var menuItemsList = menuItems.ToList();
        // One combined request covers every size id and every own product id of all the items;
        // Distinct removes ids that are shared.
        var productSizesIds =
            menuItemsList.SelectMany(menuItem => menuItem.ProductSizeOptions).Select(sizeOption => sizeOption.ProductId)
                .Concat(menuItemsList.Select(menuItem => menuItem.ProductId))
                .ToList();
        var productSizesResult = await GetProductsWithIngredientsAsync(productSizesIds.Distinct(), locationNo, cancellationToken);

        // Returns nothing when no returned recipe has any of the requested ids.
        if (productSizesResult.IsNullOrEmpty() || productSizesResult.All(productSize => !productSizesIds.Contains(productSize.ProductId)))
        {
            return Enumerable.Empty<SolbeLioProduct>();
        }

        return menuItemsList
            .Select(productMenuItem =>
            {
                // Sizes follow the order of the menu item's size options; options with no returned
                // recipe are skipped.
                var products = productMenuItem.ProductSizeOptions.Select(sizingOption => productSizesResult
                    .FirstOrDefault(productSizeResult => productSizeResult.ProductId == sizingOption.ProductId)).Where(productSizeResult => productSizeResult is not null).ToList();
                var productDefaultSize = productSizesResult.FirstOrDefault(sizeOption =>
                    sizeOption.ProductId == productMenuItem.ProductId);

                // The item's own product is added at the end only if it is not already among the
                // sizes. For example, sizes 11 and 12 with ProductId 10 give [11, 12, 10], and
                // with ProductId 12 give [11, 12].
                if (productDefaultSize is not null && products.TrueForAll(productSize => productSize.ProductId != productDefaultSize.ProductId))
                {
                    products.Add(productDefaultSize);
                }

                // An item left with no recipes yields null and is removed by the Where below.
                return products.Any()
                    ? new SolbeLioProduct(products!, productMenuItem)
                    : null;
            })
            .Where(product => product is not null).ToList();
    }

    private async Task<IEnumerable<INorratecCartItem?>> InternalGetAvailableProductsAsync(OnlineOrderBusinessModel order,
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu, int locationId, CancellationToken cancellationToken)
    {
        // Keeps only order items that are not upsells of a menu flow and are not referenced by any
        // menu-flow activation item.
        var orderProducts = order.Items.Where(item => !item.UpsellMenuFlowId.HasValue && order.MenuFlowActivations.SelectMany(menuFlowActivation => menuFlowActivation.MenuFlowItems).All(menuFlowItem => menuFlowItem.OnlineOrderItemId != item.Id)).ToList();
        var orderProductsIds = orderProducts.SelectMany(orderItemModel =>
        {
            // The menu item is found by its own product id or by any of its size ids, and all of
            // its sizes are requested so the rebuilt product can offer the other sizes too.
            var menuItem = allItemsFromMenu.FirstOrDefault(item =>
                item.ProductId == orderItemModel.ProductId ||
                item.ProductSizeOptions.Any(sizeOption => sizeOption.ProductId == orderItemModel.ProductId));

            return menuItem?.ProductSizeOptions.Select(sizeOption => sizeOption.ProductId).Append(menuItem.ProductId) ?? Enumerable.Empty<long>();
        }).Distinct();
        // The exclusion filter below is applied to the fetched recipes after this call, not to the
        // request.
        IEnumerable<ProductRecipeModel> productSizesResult = await GetProductsWithIngredientsAsync(orderProductsIds, locationId, cancellationToken);
        
        if (productSizesResult.IsNullOrEmpty()) return Enumerable.Empty<SolbeLioProduct>();

        // Only products whose exclusion state is Available stay; any size that is excluded at this
        // location is dropped from the size list below. If every size is excluded, the item yields
        // null and is filtered out.
        productSizesResult = productSizesResult.Where(product => product.ExclusionState == ApiService.DTO.Enums.ProductExclusionState.Available);

        var products = orderProducts
            .Select(orderProduct =>
            {
                var itemFromMenu = allItemsFromMenu.FirstOrDefault(itemFromMenu =>
                    itemFromMenu.ProductId == orderProduct.ProductId ||
                    itemFromMenu.ProductSizeOptions.Any(sizeOption => sizeOption.ProductId == orderProduct.ProductId));

                // An order item whose product is on none of the given menu items is dropped.
                if (itemFromMenu is null) return null;

                var products = itemFromMenu.ProductSizeOptions.Select(sizingOption => productSizesResult
                    .FirstOrDefault(productSizeResult => productSizeResult.ProductId == sizingOption.ProductId)).Where(productSizeResult => productSizeResult is not null).ToList();
                var productDefaultSize = productSizesResult.FirstOrDefault(sizeOption =>
                    sizeOption.ProductId == itemFromMenu.ProductId);

                if (productDefaultSize is not null && products.TrueForAll(productSize => productSize.ProductId != productDefaultSize.ProductId))
                {
                    products.Add(productDefaultSize);
                }

                // The quantity comes from the order item; the size and ingredient changes below
                // are applied only when a product was built.
                var solbeLioProduct = products.Any()
                    ? new SolbeLioProduct(products!, itemFromMenu)
                    {
                        Quantity = orderProduct.Quantity
                    }
                    : null;

                // Sets the chosen size from the order item's product before its ingredient changes
                // are applied.
                solbeLioProduct?.SelectOnlineOrderSizingOption(orderProduct);

                solbeLioProduct?.FillOnlineOrderIngredientChanges(orderProduct.IngredientsChanges);

                return solbeLioProduct;
            })
            .Where(product => product is not null).ToList();

        // Image loading for the rebuilt cart products is not awaited.
        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetProductsImagesAsync(products, cancellationToken));

        return products;
    }
}
