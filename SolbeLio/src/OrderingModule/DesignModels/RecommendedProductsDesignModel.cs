/*
 * Carries a title, a description and the recommended online-menu items for display.
 */
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.DesignModels;

public class RecommendedProductsDesignModel
{
    public RecommendedProductsDesignModel(string title, string description,
        IEnumerable<SolbeLioOnlineMenuItemModel>? products)
    {
        Title = title;
        Description = description;
        // A null product list becomes an empty sequence, so callers can enumerate Products without
        // checking for null.
        Products = products ?? Enumerable.Empty<SolbeLioOnlineMenuItemModel>();
    }

    public string Title { get; }
    public string Description { get; }
    public IEnumerable<SolbeLioOnlineMenuItemModel> Products { get; }
}
