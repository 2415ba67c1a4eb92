/*
 * Wraps one menu category as a single-element group sequence that reuses the category's id, title
 * and items, for code that expects groups.
 */
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.Extensions;

public static class OnlineMenuCategoryModelExtensions
{
    public static IEnumerable<OnlineMenuGroupModel> ToOnlineMenuGroups(this OnlineMenuCategoryModel onlineMenuCategory) => 
        new List<OnlineMenuGroupModel> 
        { 
            new OnlineMenuGroupModel(onlineMenuCategory.Id, onlineMenuCategory.Title, onlineMenuCategory.Items)
        };
}
