/*
 * Filters menu groups by the selected dietary tags and puts the result into the observable list
 * with one ReplaceWith call. With no tags selected, the original groups are restored unchanged.
 * Otherwise each group is rebuilt with only matching items, and groups left empty are dropped.
 */
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Collections.Concurrent;

namespace SolbeLio.OrderingModule.Extensions;

public static class OnlineMenuGroupModelExtensions
{
    public static void ApplyNutritionalPreferencesFilters(
        this ConcurrentObservableList<OnlineMenuGroupModel> collectionToApplyFilters, 
        IEnumerable<long> selectedDietaryTagIds,
        IEnumerable<OnlineMenuGroupModel> originalOnlineMenuGroups)
    {
        // Both inputs are materialised once because each is enumerated more than once.
        var selectedDietaryTagIdList = selectedDietaryTagIds.ToReadOnlyList();

        var originalOnlineMenuGroupList = originalOnlineMenuGroups.ToReadOnlyList();
        
        if (!selectedDietaryTagIdList.Any())
        {
            collectionToApplyFilters.ReplaceWith(originalOnlineMenuGroupList);

            return;
        }

        var dietaryTagIds = new HashSet<long>(selectedDietaryTagIdList);

        var result = new List<OnlineMenuGroupModel>(originalOnlineMenuGroupList.Count);

        foreach (var group in originalOnlineMenuGroupList)
        {
            // Matching is any-of: an item tagged 3 and 7 passes when either 3 or 7 is selected.
            var filteredItems = group
                .Where(item => item.DietaryTags.Any(dietaryTag => dietaryTagIds.Contains(dietaryTag.Id)))
                .ToList();

            if (filteredItems.Any())
            {
                result.Add(new OnlineMenuGroupModel(group.Id, group.Name, filteredItems));
            }
        }

        collectionToApplyFilters.ReplaceWith(result);
    }
}
