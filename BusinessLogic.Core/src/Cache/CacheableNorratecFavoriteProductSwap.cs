/*
 * Records a swap of one ingredient for another as two PLUs. Two constructors read the same two
 * fields, one from the NorratecFavoriteProductSwap model and one from the API
 * MemberFavouriteItemSwapModel DTO. This lets both favourite product caches reuse the type.
 */
using ApiService.DTO.FavoriteOrders;
using BusinessLogic.Core.Models.Product;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Core.Cache
{
    /// <summary>
    /// NORRATEC implementation of the <see cref="CacheableItem" /> specific to the <see cref="NorratecFavoriteProductSwap" />.
    /// </summary>
    public class CacheableNorratecFavoriteProductSwap : CacheableItem
    {
        /// <summary>
        /// Both PLUs are copied straight across from the source, with no check that they differ.
        /// </summary>
        public long OldPlu { get; set; }

        public long NewPlu { get; set; }

        public CacheableNorratecFavoriteProductSwap(NorratecFavoriteProductSwap productSwap)
        {
            OldPlu = productSwap.OldPlu;
            NewPlu = productSwap.NewPlu;
        }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteProductSwap()
        {
        }

        public CacheableNorratecFavoriteProductSwap(MemberFavouriteItemSwapModel productSwap)
        {
            OldPlu = productSwap.OldPlu;
            NewPlu = productSwap.NewPlu;
        }
    }
}
