/*
 * Returns the energy data of the size option whose PLU equals the recipe's own PLU, or null when
 * no option matches.
 */
using System.Linq;
using ApiService.DTO.Energy;
using ApiService.DTO.Product;

namespace BusinessLogic.Core.Extensions
{
    public static class ProductRecipeModelExtensions
    {
        public static EnergyModel GetEnergyModelOrDefault(this ProductRecipeModel recipeModel)
        {
            return recipeModel
                .ProductSizeOptions
                .FirstOrDefault(productSizeOption => productSizeOption.Plu == recipeModel.Plu)
                ?.EnergyModel;
        }
    }
}
