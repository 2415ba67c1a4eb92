using BusinessLogic.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions
{
    public static partial class NorratecProductExtensions
    {
        /// <summary>
        /// Sets the FavoriteProduct of the product to the first favourite with the product's
        /// (sized) PLU and the same ingredient changes; a product with no match keeps its previous
        /// favourite.
        /// </summary>
        public static void TrySetFavouriteProduct(this NorratecProduct product, IEnumerable<NorratecFavoriteProduct> favouriteProducts)
        {
            var plu = product.SelectedSizingOption?.Plu ?? product.Plu;

            var favouriteProduct = favouriteProducts.FirstOrDefault(favourite => favourite.Plu == plu && product.IsSameAsFavorite(favourite));
            if (favouriteProduct is not null)
            {
                product.FavoriteProduct = favouriteProduct;
            }
        }
    }
}
