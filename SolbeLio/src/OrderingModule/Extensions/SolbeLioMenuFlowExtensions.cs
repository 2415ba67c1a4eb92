/*
 * Maps a SolbeLio menu flow to a favourite-combo request and to an analytics item. It can also
 * apply a saved favourite back onto a menu flow's page selections, and build a text description of
 * the selected products.
 */
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.MenuFlow;
using MITAREL.Analytics.Abstractions.Models;
using BusinessLogic.Core.Models.Product;

namespace SolbeLio.OrderingModule.Extensions;

public static class SolbeLioMenuFlowExtensions
{
    /// <summary>
    /// The favourite stores the menu flow's base Price, not TotalPrice. The combo items are built
    /// from every page.
    /// </summary>
    public static MemberFavouriteComboModel ToMemberFavouriteComboModel(this SolbeLioMenuFlow menuFlow,
        long memberId)
    {
        return new MemberFavouriteComboModel
        {
            Name = menuFlow.Name, MenuFlowId = menuFlow.Id, Value = menuFlow.Price, MemberId = memberId,
            MemberFavouriteComboItems = menuFlow.Pages.GetMemberFavouritesComboItems()
        };
    }

    /// <summary>
    /// Applies a saved favourite to a menu flow. It first clears the selection on every page, then
    /// reselects each saved product found by page id and PLU, using the saved quantity. Saved
    /// products that no longer match anything are skipped silently.
    /// </summary>
    public static void FillFavouriteMenuFlowConfiguration(this SolbeLioMenuFlow menuFlow,
        NorratecFavoriteMenuFlow favouriteMenuFlow)
    {
        menuFlow.FavoriteMenuFlow = favouriteMenuFlow;

        foreach (var page in menuFlow.Pages)
        {
            page.UnselectAllProducts();
        }

        foreach (var favProduct in favouriteMenuFlow.FavoriteMenuFlowProducts)
        {
            // If a page lists the same PLU more than once, the first match wins.
            var matchProduct = menuFlow.Pages.Where(page => page.PageId == favProduct.MenuFlowPageId)
                .SelectMany(page => page.AvailableProducts).FirstOrDefault(product => product.Plu == favProduct.Plu);

            if (matchProduct is { } product)
            {
                var page = menuFlow.GetProductParentPage(product);

                // A saved ingredient configuration is applied only to customizable products that
                // have ingredient data, and it is applied before the product is selected.
                if (product.CanCustomize && product.ProductWithIngredients is { } productWithIngredients)
                {
                    productWithIngredients.FillFavouriteProductConfiguration(new NorratecFavoriteProduct(favProduct));
                }

                menuFlow.SelectProduct(page, product, favProduct.Quantity);
            }
        }
    }

    public static MitarelAnalyticsEventItemModel ToNorratecAnalyticsEventItemModel(this SolbeLioMenuFlow menuFlow,
        int locationNo)
    {
        // The last argument is an empty string here, whereas a reward passes its own id.
        return new MitarelAnalyticsEventItemModel(menuFlow.Id, menuFlow.Name, menuFlow.TotalPrice, menuFlow.Quantity,
            locationNo, string.Empty);
    }

    /// <summary>
    /// Covers only visible pages and their selected products, joined by the given separator.
    /// </summary>
    public static string GetMenuFlowDescription(this SolbeLioMenuFlow menuFlow, string separator)
    {
        return string.Join(separator, menuFlow.VisiblePages.SelectMany(page =>
            page.SelectedProducts.Select(product => FormatNameWithQuantity(product.Name, product.Quantity))));
    }

    #region Orders Helpers

    private static string FormatNameWithQuantity(string name, decimal quantity)
    {
        // A quantity of 2 with the name " Fries " gives "2 x Fries". A quantity of 1 or less gives
        // the trimmed name only. Quantities are shown with no decimals.
        return quantity > 1 ? $"{quantity:0} x {name.Trim()}" : name.Trim();
    }

    #endregion
}
