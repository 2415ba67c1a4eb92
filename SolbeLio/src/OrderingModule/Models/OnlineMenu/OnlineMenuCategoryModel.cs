/*
 * Turns one API menu page into a category of menu items, or builds a category from items already
 * made. Every constructor gives a new empty image when none is passed, and the title-and-items
 * form leaves Id at zero.
 */
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.Extensions;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.Enums;
using NORRATEC.Mvvm.Models;

namespace SolbeLio.OrderingModule.Models.OnlineMenu;

public sealed class OnlineMenuCategoryModel
{
	public int Id { get; }
	public string Title { get; }
	public IReadOnlyList<SolbeLioOnlineMenuItemModel> Items { get; }
	public NorratecImageSource Image { get; }

	public OnlineMenuCategoryModel(OnlineMenuPageResponseModel page, SolbeLioVirtualBrand virtualBrand = null)
	{
		Id = page.Id;
		Title = page.Name;
		// Unavailable products are dropped before wrapping, and the rest are sorted by
		// DisplayIndex; OrderBy is stable, so equal indexes keep their API order. A null Products
		// makes this whole chain null, which the next line turns into an empty list.
		Items = page.Products?
			.Where(product => product.State != ProductExclusionState.Unavailable)
			.Select((product) => new SolbeLioOnlineMenuItemModel(product, virtualBrand))
			.OrderBy((product) => product.DisplayIndex)
			.ToReadOnlyList();
		Items ??= Enumerable.Empty<SolbeLioOnlineMenuItemModel>().ToReadOnlyList();
		Image = new NorratecImageSource();
	}
	public OnlineMenuCategoryModel(string title, IEnumerable<SolbeLioOnlineMenuItemModel> items)
	{
		Title = title;
		Items = items.ToReadOnlyList() ?? Enumerable.Empty<SolbeLioOnlineMenuItemModel>().ToReadOnlyList();
		Image = new NorratecImageSource();
	}
	public OnlineMenuCategoryModel(int id, string title, NorratecImageSource image, IEnumerable<SolbeLioOnlineMenuItemModel> items)
	{
		Id = id;
		Title = title;
		Items = items.ToReadOnlyList() ?? Enumerable.Empty<SolbeLioOnlineMenuItemModel>().ToReadOnlyList();
		Image = image;
	}
}
