/*
 * Product lookups for a location that attach ingredients, plus favourite toggling and filtering of
 * an order's available products. GetFavoriteProductsAsync returns the type that
 * GetAdjustedFavouriteProductsAsync takes as its lookup, together with all menu items. The
 * GetProductsWithIngredientsAsync overloads differ in input and in result type. Each puts
 * locationNo first, except the one that takes raw ids, where it comes second.
 */
using BusinessLogic.Core.Models.Rewards;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Product;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioProductService
{        
    /// <summary>
    /// The upsell overload returns a read-only collection, where the other batch overloads return
    /// IEnumerable or IList.
    /// </summary>
    Task<IReadOnlyCollection<SolbeLioProduct>> GetProductsWithIngredientsAsync(int locationNo,
        IEnumerable<SolbeLioUpsellProduct> upsells,
        CancellationToken cancellationToken);
    
    /// <summary>
    /// Single-item lookups return nullable products, so callers must check the result; the next
    /// overload takes a menu flow product instead.
    /// </summary>
    Task<SolbeLioProduct?> GetProductWithIngredientsAsync(int locationNo, SolbeLioOnlineMenuItemModel menuItem,
        CancellationToken cancellationToken);
    
    Task<SolbeLioProduct?> GetProductWithIngredientsAsync(int locationNo,
        SolbeLioMenuFlowProduct menuFlowProduct, CancellationToken cancellationToken);

    /// <summary>
    /// The product a product reward gives, as the current menus sell it at this location; null
    /// when no menu item sells it.
    /// </summary>
    Task<SolbeLioProduct?> GetProductRewardAsync(NorratecProductReward reward, int locationNo, CancellationToken cancellationToken);

    Task ToggleProductFavouriteAsync(SolbeLioProduct? product);
    
    Task<IEnumerable<NorratecFavoriteProduct>> GetFavoriteProductsAsync(CancellationToken cancellationToken, int locationNo, bool forceRefresh = false);
    
    Task<IEnumerable<SolbeLioProduct>> GetAdjustedFavouriteProductsAsync(int locationNo,
        IEnumerable<NorratecFavoriteProduct> favouriteProductsLookup, IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems,
        CancellationToken cancellationToken);

    Task<IEnumerable<INorratecCartItem>> GetAvailableProductsAsync(OnlineOrderBusinessModel order,
        IEnumerable<SolbeLioOnlineMenuItemModel> allItemsFromMenu,
        int locationId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes raw product ids and returns recipe models, not SolbeLioProduct.
    /// </summary>
    Task<IList<ProductRecipeModel>> GetProductsWithIngredientsAsync(IEnumerable<long> productIds,
        int locationNo, CancellationToken cancellationToken);

    /// <summary>
    /// The batch overload for menu flow products; its locationNo comes first, which is the reverse
    /// of the raw-id overload, so argument order matters.
    /// </summary>
    Task<IEnumerable<SolbeLioProduct>> GetProductsWithIngredientsAsync(int locationNo,
        IEnumerable<SolbeLioMenuFlowProduct> menuFlowProducts, CancellationToken cancellationToken);
}
