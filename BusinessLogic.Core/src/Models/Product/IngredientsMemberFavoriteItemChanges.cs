/*
 * Groups the ingredient changes of a member's favourite item into four read-only lists, one for
 * each kind of change: removed, swapped, modified and added. The constructor passes each incoming
 * sequence through ToReadOnlyList and exposes the result under the matching property, so callers
 * can index and count each kind on its own.
 */
using System.Collections.Generic;
using ApiService.DTO.FavoriteOrders;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Product;

public class IngredientsMemberFavoriteItemChanges
{
    public IReadOnlyList<MemberFavouriteItemRemovalModel> IngredientsRemoved { get; }

    public IReadOnlyList<MemberFavouriteItemSwapModel> IngredientsSwapped { get; }

    public IReadOnlyList<MemberFavouriteItemModificationModel> IngredientsModified { get; }

    public IReadOnlyList<MemberFavouriteItemAdditionModel> IngredientsAdded { get; }

    public IngredientsMemberFavoriteItemChanges(IEnumerable<MemberFavouriteItemRemovalModel> ingredientsRemoved,
        IEnumerable<MemberFavouriteItemSwapModel> ingredientsSwapped,
        IEnumerable<MemberFavouriteItemModificationModel> ingredientsModified,
        IEnumerable<MemberFavouriteItemAdditionModel> ingredientsAdded)
    {
        IngredientsRemoved = ingredientsRemoved.ToReadOnlyList();
        IngredientsSwapped = ingredientsSwapped.ToReadOnlyList();
        IngredientsModified = ingredientsModified.ToReadOnlyList();
        IngredientsAdded = ingredientsAdded.ToReadOnlyList();
    }
}
