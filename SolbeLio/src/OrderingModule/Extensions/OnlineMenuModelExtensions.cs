using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Collections.Concurrent;

namespace SolbeLio.OrderingModule.Extensions;

/// <summary>
/// Contains online menu model extensions
/// </summary>
public static class OnlineMenuModelExtensions
{
    /// <summary>
    /// To online menu groups
    /// </summary>
    /// <param name="onlineMenuModel">Online menu</param>
    public static IEnumerable<OnlineMenuGroupModel> ToOnlineMenuGroups(this OnlineMenuModel onlineMenuModel)
    {
        // Each page becomes one group carrying the page id and title with only the page's direct
        // items; categories are not carried into the group.
        return onlineMenuModel.Pages.Select(
            page => new OnlineMenuGroupModel(page.Id, page.Title, page.Items)
        );
    }

    /// <summary>
    /// Apply nutritional preferences filters
    /// </summary>
    /// <param name="collectionToApplyFilters">Collection to apply filters</param>
    /// <param name="selectedDietaryTagIds">Selected dietary tag IDs</param>
    /// <param name="originalOnlineMenus">Original online menus</param>
    public static void ApplyNutritionalPreferencesFilters(this ConcurrentObservableList<OnlineMenuModel> collectionToApplyFilters,
        IEnumerable<long> selectedDietaryTagIds, IEnumerable<OnlineMenuModel> originalOnlineMenus)
    {
        // No selected tags means no filtering: the original menus are shown unchanged, not
        // re-built copies.
        if (selectedDietaryTagIds.IsNullOrEmpty())
        {
            collectionToApplyFilters.ReplaceWith(originalOnlineMenus);
        }
        else
        {
            // Menus whose every page was filtered away are dropped, so an empty menu never appears
            // in the list.
            collectionToApplyFilters.ReplaceWith(originalOnlineMenus
                .Select(onlineMenu => GetFilteredMenu(onlineMenu, selectedDietaryTagIds))
                .Where(onlineMenu => onlineMenu.Pages.Any())
            );
        }
    }

    /// <summary>
    /// Determines if collection contains only one element which is regular online menu
    /// </summary>
    /// <param name="onlineMenus">Online menus</param>
    public static bool ContainsRegularOnlineMenuOnly(this IEnumerable<OnlineMenuModel> onlineMenus)
    {
        // Materialised once so counting and taking the first element do not enumerate the source
        // twice.
        var onlineMenusList = onlineMenus.ToList();

        // True only for exactly one menu that is a plain menu; a single virtual brand menu, zero
        // menus or several menus all give false.
        return onlineMenusList.Count is 1 && onlineMenusList
            .First() is not VirtualBrandOnlineMenuModel;
    }

    /// <summary>
    /// Get filtered menu
    /// </summary>
    /// <param name="onlineMenuModel">Online menu</param>
    /// <param name="selectedDietaryTagIds">Selected dietary tag IDs</param>
    private static OnlineMenuModel GetFilteredMenu(this OnlineMenuModel onlineMenuModel,
        IEnumerable<long> selectedDietaryTagIds)
    {
        // A virtual brand menu must be rebuilt as the same subtype, or its logo, brand id and
        // colour would be lost and later type checks would treat it as a regular menu.
        if (onlineMenuModel is not VirtualBrandOnlineMenuModel virtualBrandOnlineMenu)
        {
            return new OnlineMenuModel(onlineMenuModel.Id, onlineMenuModel.Name,
                GetFilteredOnlineMenuPages(onlineMenuModel, selectedDietaryTagIds));
        }

        return new VirtualBrandOnlineMenuModel(virtualBrandOnlineMenu.Id, virtualBrandOnlineMenu.Name,
            virtualBrandOnlineMenu.Logo, virtualBrandOnlineMenu.VirtualBrandId,
            virtualBrandOnlineMenu.VirtualBrandColor,
            GetFilteredOnlineMenuPages(virtualBrandOnlineMenu, selectedDietaryTagIds));
    }

    /// <summary>
    /// Get filtered online menu pages
    /// </summary>
    /// <param name="onlineMenuModel">Online menu</param>
    /// <param name="selectedDietaryTagIds">Selected dietary tag IDs</param>
    private static IEnumerable<OnlineMenuPageModel> GetFilteredOnlineMenuPages(this OnlineMenuModel onlineMenuModel,
        IEnumerable<long> selectedDietaryTagIds)
    {
        // An item is kept if it has at least one of the selected tags (any match, not all).
        // Categories left with no items are removed, and pages left with neither categories nor
        // items are removed. The result is lazy, so the tag ids are enumerated again for each tag
        // tested.
        return onlineMenuModel.Pages
            .Select(page => new OnlineMenuPageModel(page,
                page.Categories.Select(category => new OnlineMenuCategoryModel(
                    category.Id, category.Title, category.Image,
                    category.Items.Where(item => item.DietaryTags
                        .Any(dietaryTag => selectedDietaryTagIds.Contains(dietaryTag.Id))))
                ).Where(category => category.Items.Any()),
                page.Items.Where(item => item.DietaryTags
                    .Any(dietaryTag => selectedDietaryTagIds.Contains(dietaryTag.Id)))))
            .Where(page => page.Categories.Any() || page.Items.Any()
            );
    }
}
