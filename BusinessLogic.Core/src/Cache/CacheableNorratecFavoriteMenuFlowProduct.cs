/*
 * Builds a cache snapshot of one product inside a favourite menu flow combo, from either the API
 * combo item DTO or the NorratecFavoriteMenuFlowProduct model. Both constructors copy the page id,
 * PLU and quantity. They turn the additions, modifications and removals into
 * CacheableNorratecFavoriteProductModification entries tagged with their kind, and the swaps into
 * CacheableNorratecFavoriteProductSwap entries. The parameterless constructor exists only so the
 * cache store can rehydrate stored instances, and it leaves every list null until the store fills
 * it.
 */
using ApiService.DTO.FavoriteCombos;
using ApiService.DTO.FavoriteOrders;
using BusinessLogic.Core.Models.MenuFlow;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    /// <summary>
    /// NORRATEC implementation of the <see cref="CacheableItem" /> specific to the <see cref="NorratecFavoriteMenuFlowProduct" />.
    /// </summary>
	public class CacheableNorratecFavoriteMenuFlowProduct : CacheableItem
    {
        public int MenuFlowPageId { get; set; }

        public long Plu { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// Additions, modifications and removals share one element type, so each entry also carries
        /// its kind in Type. The constructors set that kind from the list the entry was built for,
        /// not from anything on the source element.
        /// </summary>
        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Additions { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductSwap> Swaps { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Modifications { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Removals { get; set; }

        /// <summary>
        /// Maps the API combo item. Each source list is optional: when one is null the ?. chain
        /// skips both Select and ToReadOnlyList, and the ?? supplies an empty list instead. After
        /// this constructor none of the four list properties is null.
        /// </summary>
        public CacheableNorratecFavoriteMenuFlowProduct(MemberFavouriteComboItemModel memberFavouriteComboItemModel)
        {
            MenuFlowPageId = memberFavouriteComboItemModel.MenuFlowPageId;
            Plu = memberFavouriteComboItemModel.Plu;
            Quantity = memberFavouriteComboItemModel.Qty;

            // Qty is explicitly cast to int for the cache entry, and every entry built here is
            // stamped with the Addition kind.
            Additions = memberFavouriteComboItemModel.MemberFavouriteComboItemAdditions
                ?.Select(additionModel => new CacheableNorratecFavoriteProductModification(
                    plu: additionModel.IngredientPlu,
                    quantity: (int)additionModel.Qty,
                    type: Enums.NorratecFavoriteProductModificationType.Addition))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // Each swap goes through the CacheableNorratecFavoriteProductSwap constructor overload
            // that matches the source element type.
            Swaps = memberFavouriteComboItemModel.MemberFavouriteComboItemSwaps
                ?.Select(swap => new CacheableNorratecFavoriteProductSwap(swap))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductSwap>().ToReadOnlyList();

            Modifications = memberFavouriteComboItemModel.MemberFavouriteComboItemModifications
                ?.Select(modificationModel => new CacheableNorratecFavoriteProductModification(
                    plu: modificationModel.IngredientPlu,
                    quantity: (int)modificationModel.Qty,
                    type: Enums.NorratecFavoriteProductModificationType.Modification))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // A removal records only which ingredient is taken out. The source quantity is not
            // read and every entry gets quantity 1; for example, removal rows for PLUs 100 and 200
            // become (100, 1, Removal) and (200, 1, Removal).
            Removals = memberFavouriteComboItemModel.MemberFavouriteComboItemRemovals
                ?.Select(removalModel => new CacheableNorratecFavoriteProductModification(
                    plu: removalModel.IngredientPlu,
                    quantity: 1,
                    type: Enums.NorratecFavoriteProductModificationType.Removal))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();
        }

        /// <summary>
        /// Maps the domain model with the same null-to-empty rule and the same fixed kind per list.
        /// It reads Plu and Quantity instead of IngredientPlu and Qty, and applies no cast to the
        /// quantity.
        /// </summary>
        public CacheableNorratecFavoriteMenuFlowProduct(NorratecFavoriteMenuFlowProduct product)
        {
            MenuFlowPageId = product.MenuFlowPageId;
            Plu = product.Plu;
            Quantity = product.Quantity;

            Additions = product.Additions
                ?.Select(additionModel => new CacheableNorratecFavoriteProductModification(
                    plu: additionModel.Plu,
                    quantity: additionModel.Quantity,
                    type: Enums.NorratecFavoriteProductModificationType.Addition))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            Swaps = product.Swaps
                ?.Select(swap => new CacheableNorratecFavoriteProductSwap(swap))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductSwap>().ToReadOnlyList();

            Modifications = product.Modifications
                ?.Select(modificationModel => new CacheableNorratecFavoriteProductModification(
                    plu: modificationModel.Plu,
                    quantity: modificationModel.Quantity,
                    type: Enums.NorratecFavoriteProductModificationType.Modification))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // As in the DTO path, removals are stored with quantity 1 whatever the model entry
            // holds.
            Removals = product.Removals
                ?.Select(removalModel => new CacheableNorratecFavoriteProductModification(
                    plu: removalModel.Plu,
                    quantity: 1,
                    type: Enums.NorratecFavoriteProductModificationType.Removal))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();
        }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteMenuFlowProduct()
        {
        }
    }
}
