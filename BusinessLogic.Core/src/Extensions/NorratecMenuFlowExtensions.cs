/*
 * Matches menu flows against a member's saved favourite menu flows and turns menu flows into
 * online-order activations. TrySetFavouriteMenuFlows reads the favourites once and clears every
 * flow's FavoriteMenuFlow when there are none. Otherwise it passes the list to
 * TrySetFavoriteMenuFlow for each flow. That method considers only favourites with the flow's Id
 * and assigns the first one IsSameAsFavorite accepts, comparing selected PLUs and then ingredient
 * customizations. A flow with no accepted favourite keeps its current FavoriteMenuFlow.
 */
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions;

public static partial class NorratecMenuFlowExtensions
{
    public static NorratecMenuFlowPageModel GetProductParentPage(this NorratecMenuFlow menuFlow, NorratecMenuFlowProduct product)
    {
        // First throws InvalidOperationException when no page has the product's ParentPageId; if
        // several pages share that id, the earliest one is returned.
        return menuFlow.Pages.First(page => page.PageId == product.ParentPageId);
    }

    public static void TrySetFavouriteMenuFlows(this IEnumerable<NorratecMenuFlow> menuFlows, IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlows)
    {
        // Materialized once so a lazy favourites sequence is not re-enumerated for every menu
        // flow.
        var favMenuFlows = favouriteMenuFlows.ToList();

        // With no favourites at all, every flow's FavoriteMenuFlow is reset to null.
        if (!favMenuFlows.Any())
        {
            foreach (var menuFlow in menuFlows)
            {
                menuFlow.FavoriteMenuFlow = null;
            }

            return;
        }

        foreach (var menuFlow in menuFlows)
        {
            menuFlow.TrySetFavoriteMenuFlow(favMenuFlows);
        }
    }
    
    /// <summary>
    /// Sets the FavouriteMenuFlow property of the menuFlow to contain
    /// the corresponding Menu Flow item from the favouriteMenuFlows list, if applicable.
    /// </summary>
    public static void TrySetFavoriteMenuFlow(this NorratecMenuFlow menuFlow, IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlows)
    {
        // Once a matching favourite is assigned, the break stops the search, so later favourites
        // with the same MenuFlowId are never checked.
        foreach (var favouriteMenuFlow in favouriteMenuFlows.Where(favouriteMenuFlow => favouriteMenuFlow.MenuFlowId == menuFlow.Id))
        {
            if (!IsSameAsFavorite(menuFlow, favouriteMenuFlow))
            {
                continue;
            }
            
            menuFlow.FavoriteMenuFlow = favouriteMenuFlow;
            break;
        }
    }
    
    private static bool IsSameAsFavorite(this NorratecMenuFlow menuFlow, NorratecFavoriteMenuFlow favMenuFlow)
    {
        // PLUs are compared as sorted lists, so duplicates count: selected PLUs 5, 3, 5 against
        // favourite PLUs 3, 5 become 3, 5, 5 versus 3, 5 and fail.
        if (!menuFlow.Pages.SelectMany(page => page.SelectedProducts).Select(product => product.Plu).OrderBy(plu => plu)
                .SequenceEqual(favMenuFlow.FavoriteMenuFlowProducts.Select(item => item.Plu).OrderBy(plu => plu)))
        {
            return false;
        }

        // Pair each selected product with the list of FavoriteMenuFlowProducts that have its PLU.
        // For Items which can be customized, list.Count may be more than 1
        var selectedItemsAndFavProducts = menuFlow.Pages.SelectMany(page => page.SelectedProducts).Select(
            selectedMenuFlowProduct => new
            {
                MenuFlowProduct = selectedMenuFlowProduct,
                FavProducts = favMenuFlow.FavoriteMenuFlowProducts
                    .Where(favProduct => favProduct.Plu == selectedMenuFlowProduct.Plu).ToList()
            });
        // A customizable product with ingredient data also needs some favourite product with the
        // same PLU whose ingredients match; other products pass on PLU alone. One favourite
        // product may satisfy several selected products that share its PLU.
        return selectedItemsAndFavProducts.All(tuple => tuple.FavProducts.Any() &&
                                                        (!tuple.MenuFlowProduct.CanCustomize ||
                                                         tuple.MenuFlowProduct.ProductWithIngredients is null || 
                                                         tuple.FavProducts.Any(favProduct => 
                                                             tuple.MenuFlowProduct.ProductWithIngredients.IsSameAsFavorite(new(favProduct)))));
    }
    
    public static IEnumerable<OnlineOrderMenuFlowActivation> ToMenuFlowActivations(this IEnumerable<NorratecMenuFlow> menuFlows)
    {
        return menuFlows.Select(menuFlow => menuFlow.ToMenuFlowActivation());
    }
}
