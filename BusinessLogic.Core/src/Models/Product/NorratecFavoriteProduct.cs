/*
 * Holds a favourite product as its PLU plus the ingredient changes made to it, and can be built
 * from three sources: the API favourite-item DTO, a favourite menu-flow product, or its cached
 * form. Additions, modifications and removals all share NorratecFavoriteProductModification, with
 * Type telling them apart, while swaps use NorratecFavoriteProductSwap. The API and cache
 * constructors build new lists and also carry the id and availability state. The menu-flow
 * constructor sets neither of those.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.MenuFlow;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.Product;

public class NorratecFavoriteProduct
{
    public long FavoriteProductId { get; }

    public long Plu { get; }

    public IReadOnlyList<NorratecFavoriteProductModification> Additions { get; }

    public IReadOnlyList<NorratecFavoriteProductSwap> Swaps { get; }

    public IReadOnlyList<NorratecFavoriteProductModification> Modifications { get; }

    public IReadOnlyList<NorratecFavoriteProductModification> Removals { get; }

    public ProductExclusionState AvailabilityState { get; }

    public NorratecFavoriteProduct(MemberFavouriteItemModel memberFavouriteItem)
    {
        // Each DTO list is mapped through the matching NorratecFavoriteProductModification or
        // NorratecFavoriteProductSwap constructor, and that constructor sets Type for the item.
        FavoriteProductId = memberFavouriteItem.Id;
        Plu = memberFavouriteItem.Plu;
        Additions = memberFavouriteItem.MemberFavouriteItemAdditions
            .Select(addition => new NorratecFavoriteProductModification(addition)).ToReadOnlyList();
        Swaps = memberFavouriteItem.MemberFavouriteItemSwaps.Select(swap => new NorratecFavoriteProductSwap(swap))
            .ToReadOnlyList();
        Modifications = memberFavouriteItem.MemberFavouriteItemModifications
            .Select(modification => new NorratecFavoriteProductModification(modification)).ToReadOnlyList();
        // The removal constructor sets no quantity, so every entry in Removals built here has a
        // null Quantity.
        Removals = memberFavouriteItem.MemberFavouriteItemRemovals
            .Select(removal => new NorratecFavoriteProductModification(removal)).ToReadOnlyList();
        AvailabilityState = memberFavouriteItem.State;
    }

    /// <summary>
    /// The four lists are assigned by reference from the menu-flow product, so both objects expose
    /// the same list instances. FavoriteProductId stays 0 and AvailabilityState keeps its default
    /// value.
    /// </summary>
    public NorratecFavoriteProduct(NorratecFavoriteMenuFlowProduct favoriteMenuFlowProduct)
    {
        Plu = favoriteMenuFlowProduct.Plu;
        Additions = favoriteMenuFlowProduct.Additions;
        Swaps = favoriteMenuFlowProduct.Swaps;
        Modifications = favoriteMenuFlowProduct.Modifications;
        Removals = favoriteMenuFlowProduct.Removals;
    }

    public NorratecFavoriteProduct(CacheableNorratecFavoriteProduct favoriteProduct)
    {
        FavoriteProductId = favoriteProduct.FavoriteProductId;
        Plu = favoriteProduct.Plu;
        // The cached entries are rebuilt with an explicit Type. Additions and modifications keep
        // their cached quantity.
        Additions = favoriteProduct.Additions.Select(addition =>
            new NorratecFavoriteProductModification(addition.Plu, NorratecFavoriteProductModificationType.Addition, addition.Quantity)).ToReadOnlyList();
        Swaps = favoriteProduct.Swaps.Select(swap => new NorratecFavoriteProductSwap(swap.NewPlu, swap.OldPlu)).ToReadOnlyList();
        Modifications = favoriteProduct.Modifications.Select(modification =>
            new NorratecFavoriteProductModification(modification.Plu, NorratecFavoriteProductModificationType.Modification, modification.Quantity)).ToReadOnlyList();
        // Removals are rebuilt without a quantity, as in the DTO path.
        Removals = favoriteProduct.Removals.Select(removal =>
            new NorratecFavoriteProductModification(removal.Plu, NorratecFavoriteProductModificationType.Removal)).ToReadOnlyList();
        AvailabilityState = favoriteProduct.AvailabilityState;
    }
}
