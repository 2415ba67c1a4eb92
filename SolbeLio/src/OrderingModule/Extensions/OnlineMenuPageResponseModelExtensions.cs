using ApiService.DTO.Enums;
using ApiService.DTO.OnlineMenu;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.Extensions;

/// <summary>
/// Contains the online menu page response model extensions
/// </summary>
public static class OnlineMenuPageResponseModelExtensions
{
    /// <summary>
    /// Returns online menu pages
    /// </summary>
    /// <param name="pageResponseModels">Online menu page from server</param>
    /// <param name="virtualBrand">Optional - virtual brand</param>
    /// <returns>Online menu page</returns>
    public static IEnumerable<OnlineMenuPageModel> ToOnlineMenuPageModels(
        this IEnumerable<OnlineMenuPageResponseModel>? pageResponseModels, SolbeLioVirtualBrand? virtualBrand = null)
    {
        // A missing page list from the server yields an empty menu instead of failing.
        if (pageResponseModels is null)
        {
            return [];
        }

        // Pages are grouped by parent id: pages with no parent are top level pages, and a page's
        // children become its categories. Listing the groups once lets every category lookup reuse
        // them.
        var groupedPages = pageResponseModels.GroupBy(page => page.ParentPageId).ToList();

        // Only top level pages are returned, empty ones are dropped, and they are ordered by
        // display index. Nesting deeper than one level is not walked.
        return groupedPages
            .Where(groupedPage => !groupedPage.Key.HasValue)
            .SelectMany(pagesWithoutParent =>
                pagesWithoutParent.Select(pageWithoutParent => new OnlineMenuPageModel(pageWithoutParent,
                    GetCategories(groupedPages, pageWithoutParent.Id, virtualBrand),
                    GetItems(pageWithoutParent.Products, virtualBrand))
                )
            )
            .Where(page => page.Categories.Any() || page.Items.Any())
            .OrderBy(page => page.DisplayIndex);
    }

    /// <summary>
    /// Returns online menu page categories
    /// </summary>
    /// <param name="groupedPages">Grouped online menu page from server</param>
    /// <param name="parentPageKey">Parent page key</param>
    /// <param name="solbeLioVirtualBrand">Optional paramater - virtual brand</param>
    /// <returns>Online menu page categories</returns>
    private static IEnumerable<OnlineMenuCategoryModel> GetCategories(
        IEnumerable<IGrouping<int?, OnlineMenuPageResponseModel>>? groupedPages,
        int parentPageKey,
        SolbeLioVirtualBrand? solbeLioVirtualBrand = null)
    {
        // A category is kept only if at least one of its items is not hidden. A page with no child
        // group gets no categories.
        return groupedPages?
            .FirstOrDefault(x => x.Key == parentPageKey)?
            .Select(page => new OnlineMenuCategoryModel(page, solbeLioVirtualBrand))
            .Where(category => category.Items.Any(x => x.AvailabilityState != ProductExclusionState.Unavailable)) ?? [];
    }

    /// <summary>
    /// Returns online menu page items
    /// </summary>
    /// <param name="onlineMenuProductResponseModels">Online menu products from server</param>
    /// <param name="solbeLioVirtualBrand">Optional paramater - virtual brand</param>
    /// <returns>Online menu page items</returns>
    private static IEnumerable<SolbeLioOnlineMenuItemModel> GetItems(
        IEnumerable<OnlineMenuProductResponseModel>? onlineMenuProductResponseModels,
        SolbeLioVirtualBrand? solbeLioVirtualBrand = null)
    {
        // Hidden products are left out; null products give an empty list.
        return onlineMenuProductResponseModels?
                   .Where(x => x.State != ProductExclusionState.Unavailable)
                   .Select(product => new SolbeLioOnlineMenuItemModel(product, solbeLioVirtualBrand)) ??
               [];
    }
}
