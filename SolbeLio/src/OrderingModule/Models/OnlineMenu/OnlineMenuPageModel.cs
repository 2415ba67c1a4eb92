/*
 * Describes one menu page with its categories and loose items. One constructor takes its identity
 * from an API page, where Name becomes Title. The other takes it from an existing page model, so a
 * page can be rebuilt with new categories or items while Id, Title and DisplayIndex stay the same.
 */
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;
using ApiService.DTO.OnlineMenu;
using NORRATEC.Mvvm.Models;

namespace SolbeLio.OrderingModule.Models.OnlineMenu;

public sealed class OnlineMenuPageModel
{
	public int Id { get; }
	public string Title { get; }
	public int DisplayIndex { get; }
	public IReadOnlyList<OnlineMenuCategoryModel> Categories { get; }
	public IReadOnlyList<SolbeLioOnlineMenuItemModel> Items { get; }
	public NorratecImageSource Image { get; }

	public OnlineMenuPageModel(OnlineMenuPageModel page, IEnumerable<OnlineMenuCategoryModel> categories, IEnumerable<SolbeLioOnlineMenuItemModel> items)
	{
		Id = page.Id;
		Title = page.Title;
		DisplayIndex = page.DisplayIndex;
		// Null categories or items become empty lists, so callers such as the menu's page filter
		// can call Any() without null checks. The image always starts empty and is not taken from
		// the source page.
		Categories = categories?.ToReadOnlyList() ?? Enumerable.Empty<OnlineMenuCategoryModel>().ToReadOnlyList();
		Items = items?.ToReadOnlyList() ?? Enumerable.Empty<SolbeLioOnlineMenuItemModel>().ToReadOnlyList();
		Image = new NorratecImageSource();
	}
	public OnlineMenuPageModel(OnlineMenuPageResponseModel page, IEnumerable<OnlineMenuCategoryModel> categories, IEnumerable<SolbeLioOnlineMenuItemModel> items)
	{
		Id = page.Id;
		Title = page.Name;
		DisplayIndex = page.DisplayIndex;
		Categories = categories?.ToReadOnlyList() ?? Enumerable.Empty<OnlineMenuCategoryModel>().ToReadOnlyList();
		Items = items?.ToReadOnlyList() ?? Enumerable.Empty<SolbeLioOnlineMenuItemModel>().ToReadOnlyList();
		Image = new NorratecImageSource();
	}
}
