/*
 * Flattens menu flow pages into member-favourite combo items, one per selected product, each
 * tagged with its page id, PLU and quantity. Ingredient removals, swaps, modifications and
 * additions are attached only for customizable products that carry ingredient data.
 */
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Models.MenuFlow;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions;

public static class NorratecMenuFlowPageExtensions
{
    public static IEnumerable<MemberFavouriteComboItemModel> GetMemberFavouritesComboItems(this IEnumerable<NorratecMenuFlowPageModel> pages)
    {
        // ToList builds every item immediately rather than on each enumeration of the result.
        return pages
            .Select(page => (page.PageId, Products: page.SelectedProducts))
            .SelectMany(tuple =>
                tuple.Products.Select(product => tuple.MemberFavouritesProductModel(product)))
            .ToList();
    }
    
    private static MemberFavouriteComboItemModel MemberFavouritesProductModel(this
        (int PageId, MITAREL.Core.Collections.Concurrent.ConcurrentObservableList<NorratecMenuFlowProduct> Products) tuple,
        NorratecMenuFlowProduct product)
    {
        var model = new MemberFavouriteComboItemModel
        {
            MenuFlowPageId = tuple.PageId, Plu = product.Plu, Qty = product.Quantity
        };

        // Non-customizable products, and those without ProductWithIngredients, return with the
        // four change properties left at their initializer defaults.
        if (!product.CanCustomize)
            return model;

        if (product.ProductWithIngredients is not { } productWithIngredients)
            return model;

        // All four change lists come from this single call on the product's ingredients.
        var changes = productWithIngredients.GetIngredientsMemberFavoriteItemChanges();

        model.MemberFavouriteComboItemRemovals = changes.IngredientsRemoved;
        model.MemberFavouriteComboItemSwaps = changes.IngredientsSwapped;
        model.MemberFavouriteComboItemModifications = changes.IngredientsModified;
        model.MemberFavouriteComboItemAdditions = changes.IngredientsAdded;
        return model;
    }
}
