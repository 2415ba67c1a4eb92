/*
 * Wraps an API menu as a list of pages, each holding categories and loose items, and offers every
 * item flattened across them.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.OnlineMenu;
using SolbeLio.OrderingModule.Extensions;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.OrderingModule.Models.OnlineMenu;

public class OnlineMenuModel
{
	public int Id { get; }
	public string Name { get; }
	public IReadOnlyList<OnlineMenuPageModel> Pages { get; }
	/// <summary>
	/// Rebuilt on every read: items of every category on every page come first, then each page's
	/// own items.
	/// </summary>
	public IEnumerable<SolbeLioOnlineMenuItemModel> AllItems => Pages.SelectMany(page => page.Categories)
		.SelectMany(category => category.Items)
		.Concat(Pages.SelectMany(page => page.Items))
		.ToReadOnlyList();

	public OnlineMenuModel(OnlineMenuResponseModel onlineMenuResponseModel)
	{
		Id = onlineMenuResponseModel.Id;
		Name = onlineMenuResponseModel.Name;
		// Pages with neither items nor categories are dropped, and a null page list gives an empty
		// one.
		Pages = onlineMenuResponseModel.Pages
			?.ToOnlineMenuPageModels()
			.Where((page) => page.Items.Any() || page.Categories.Any())
			.ToReadOnlyList()
			?? new List<OnlineMenuPageModel>().AsReadOnly();
	}

	public OnlineMenuModel(int id, string name, IEnumerable<OnlineMenuPageModel> pages)
	{
		Id = id;
		Name = name;
		Pages = pages?.ToReadOnlyList() ?? new List<OnlineMenuPageModel>().AsReadOnly();
	}
}
