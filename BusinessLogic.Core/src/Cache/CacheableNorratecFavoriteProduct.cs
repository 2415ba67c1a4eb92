/*
 * Holds the cache form of a single favourite product built from NorratecFavoriteProduct: its id,
 * PLU, availability state and the four lists of changes made to it. Additions, modifications and
 * removals are copied element by element through the modification copy constructor, and swaps
 * through the swap constructor. The parameterless constructor is only for the cache store.
 */
using ApiService.DTO.Enums;
using BusinessLogic.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    /// <summary>
    /// NORRATEC implementation of the <see cref="CacheableItem" /> specific to the <see cref="NorratecFavoriteProduct" />.
    /// </summary>
    public class CacheableNorratecFavoriteProduct : CacheableItem
    {
        public long FavoriteProductId { get; set; }

        public long Plu { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Additions { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductSwap> Swaps { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Modifications { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Removals { get; set; }

        public ProductExclusionState AvailabilityState { get; set; }

        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteProduct()
        {
        }

        /// <summary>
        /// Any change list that is null on the source becomes an empty list, because the ?. chain
        /// yields null and the ?? replaces it. Readers of an instance built here therefore need no
        /// null checks on the lists.
        /// </summary>
        public CacheableNorratecFavoriteProduct(NorratecFavoriteProduct favoriteProduct)
        {
            FavoriteProductId = favoriteProduct.FavoriteProductId;
            Plu = favoriteProduct.Plu;

            Additions = favoriteProduct.Additions
                ?.Select(addition => new CacheableNorratecFavoriteProductModification(addition))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            Swaps = favoriteProduct.Swaps
                ?.Select(swap => new CacheableNorratecFavoriteProductSwap(swap))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductSwap>().ToReadOnlyList();

            Modifications = favoriteProduct.Modifications
                ?.Select(modification => new CacheableNorratecFavoriteProductModification(modification))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // Unlike the menu flow product, removals here keep whatever Quantity and Type the
            // source entries carry. Nothing forces quantity 1 or the Removal kind.
            Removals = favoriteProduct.Removals
                ?.Select(removal => new CacheableNorratecFavoriteProductModification(removal))
                .ToReadOnlyList()
                ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            AvailabilityState = favoriteProduct.AvailabilityState;
        }
    }
}
