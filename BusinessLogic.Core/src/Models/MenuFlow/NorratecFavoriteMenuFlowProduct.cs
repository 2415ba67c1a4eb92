/*
 * Holds one item of a favourite combo: the menu flow page it sits on, its PLU and quantity, and
 * four read-only lists of additions, swaps, modifications and removals. One constructor maps the
 * API item DTO and passes each list entry to the matching modification or swap constructor. The
 * other rebuilds the same lists from cached data field by field and sets the modification type
 * explicitly. Every list falls back to an empty read-only list when its source is null, so
 * consumers can enumerate all four without null checks.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models.MenuFlow
{
    public class NorratecFavoriteMenuFlowProduct
    {
        #region Properties

        public int MenuFlowPageId { get; }

        public long Plu { get; }

        public int Quantity { get; }

        public IReadOnlyList<NorratecFavoriteProductModification> Additions { get; }

        public IReadOnlyList<NorratecFavoriteProductSwap> Swaps { get; }

        public IReadOnlyList<NorratecFavoriteProductModification> Modifications { get; }

        public IReadOnlyList<NorratecFavoriteProductModification> Removals { get; }

        #endregion

        #region Constructors

        public NorratecFavoriteMenuFlowProduct(MemberFavouriteComboItemModel memberFavouriteComboItemModel)
        {
            MenuFlowPageId = memberFavouriteComboItemModel.MenuFlowPageId;
            Plu = memberFavouriteComboItemModel.Plu;
            Quantity = memberFavouriteComboItemModel.Qty;
            // All four lists follow the same pattern: a null source collection yields an empty
            // read-only list rather than null.
            Additions = memberFavouriteComboItemModel.MemberFavouriteComboItemAdditions?
                            .Select(addition => new NorratecFavoriteProductModification(addition))
                            .ToReadOnlyList() ??
                        new List<NorratecFavoriteProductModification>().AsReadOnly();
            Swaps = memberFavouriteComboItemModel.MemberFavouriteComboItemSwaps?
                        .Select(swap => new NorratecFavoriteProductSwap(swap))
                        .ToReadOnlyList() ??
                    new List<NorratecFavoriteProductSwap>().AsReadOnly();
            Modifications = memberFavouriteComboItemModel.MemberFavouriteComboItemModifications?
                                .Select(modification => new NorratecFavoriteProductModification(modification))
                                .ToReadOnlyList() ??
                            new List<NorratecFavoriteProductModification>().AsReadOnly();
            Removals = memberFavouriteComboItemModel.MemberFavouriteComboItemRemovals?
                           .Select(removal => new NorratecFavoriteProductModification(removal))
                           .ToReadOnlyList() ??
                       new List<NorratecFavoriteProductModification>().AsReadOnly();
        }

        public NorratecFavoriteMenuFlowProduct(CacheableNorratecFavoriteMenuFlowProduct product)
        {
            MenuFlowPageId = product.MenuFlowPageId;
            Plu = product.Plu;
            Quantity = product.Quantity;
            // Cached additions carry a PLU and quantity and are tagged Addition here; for example,
            // a cached addition with Plu 1234 and Quantity 2 becomes an Addition modification for
            // PLU 1234 with quantity 2.
            Additions = product.Additions?
                            .Select(additionModel => new NorratecFavoriteProductModification(additionModel.Plu, NorratecFavoriteProductModificationType.Addition, additionModel.Quantity))
                            .ToReadOnlyList() ??
                        new List<NorratecFavoriteProductModification>().AsReadOnly();
            // NewPlu is passed before OldPlu, so this call must follow the swap constructor's
            // parameter order.
            Swaps = product.Swaps?
                        .Select(swap => new NorratecFavoriteProductSwap(swap.NewPlu, swap.OldPlu))
                        .ToReadOnlyList() ??
                    new List<NorratecFavoriteProductSwap>().AsReadOnly();
            // Cached modifications keep their quantity and are tagged Modification, mirroring the
            // additions mapping above.
            Modifications = product.Modifications?
                                .Select(
                                    modificationModel => new NorratecFavoriteProductModification(
                                        modificationModel.Plu,
                                        NorratecFavoriteProductModificationType.Modification,
                                        modificationModel.Quantity))
                                .ToReadOnlyList() ??
                            new List<NorratecFavoriteProductModification>().AsReadOnly();
            // Removals pass only a PLU and the Removal type; unlike additions and modifications,
            // no quantity is carried over from the cache.
            Removals = product.Removals?
                           .Select(removalModel => new NorratecFavoriteProductModification(removalModel.Plu, NorratecFavoriteProductModificationType.Removal))
                           .ToReadOnlyList() ??
                       new List<NorratecFavoriteProductModification>().AsReadOnly();
        }

        #endregion
    }
}
