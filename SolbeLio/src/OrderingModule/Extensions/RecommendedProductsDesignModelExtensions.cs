using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.OrderingModule.Extensions;

/// <summary>
/// Contains recommended product design model extensions
/// </summary>
public static class RecommendedProductsDesignModelExtensions
{
    /// <summary>
    /// To recommended product groups
    /// </summary>
    /// <param name="recommendedProducts">Recommended products</param>
    public static IEnumerable<OnlineMenuGroupModel> ToOnlineMenuGroups(
        this RecommendedProductsDesignModel recommendedProducts)
    {
        // Recommended products form a single group with id 0, so the result always has exactly one
        // group.
        return new List<OnlineMenuGroupModel>
        {
            new OnlineMenuGroupModel(0, recommendedProducts.Title, recommendedProducts.Products)
        };
    }
}
