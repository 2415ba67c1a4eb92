/*
 * Stores one ingredient change on a favourite product as a PLU, an optional quantity and the kind
 * of change. It can be copied from a NorratecFavoriteProductModification, which takes the kind
 * from the source. It can also be built from explicit values, which is how the menu flow product
 * stamps a kind per list.
 */
using MITAREL.PersistentStorage.Abstractions;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Cache
{
    /// <summary>
    /// NORRATEC implementation of the <see cref="CacheableItem" /> specific to the <see cref="NorratecFavoriteProductModification" />.
    /// </summary>
    public class CacheableNorratecFavoriteProductModification : CacheableItem
    {
        public long Plu { get; set; }
        /// <summary>
        /// Nullable, and both constructors pass a null quantity through unchanged.
        /// </summary>
        public int? Quantity { get; set; }

        public Enums.NorratecFavoriteProductModificationType Type { get; set; }

        public CacheableNorratecFavoriteProductModification(NorratecFavoriteProductModification productModification)
        {
            Plu = productModification.Plu;
            Quantity = productModification.Quantity;
            Type = productModification.Type;
        }

        public CacheableNorratecFavoriteProductModification(long plu, int? quantity, Enums.NorratecFavoriteProductModificationType type)
        {
            Plu = plu;
            Quantity = quantity;
            Type = type;
        }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteProductModification()
        {
        }
    }
}
