/*
 * Caches one page of an online menu as a CacheableItem, tagged with the id of the menu it belongs
 * to. The converting constructor copies the page's own fields from an OnlineMenuPageResponseModel
 * and takes MenuId from its second argument. Products is not set by it and stays null.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineMenu;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.OnlineMenu
{
	public class CacheableLocalOnlineMenuPageResponseModel : CacheableItem
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public IEnumerable<OnlineMenuProductResponseModel> Products { get; set; }

		public int DisplayIndex { get; set; }

		public string Description { get; set; }

		public string BackgroundColour { get; set; }

		public int? ParentPageId { get; set; }

		public OnlineMenuPageType PageType { get; set; }
		
		public int MenuId { get; set; }

		/// <summary>
		///     For LiteDB serialization purposes only
		/// </summary>
		[Obsolete("For LiteDB serialization purposes only")]
		public CacheableLocalOnlineMenuPageResponseModel()
		{
		}

		/// <summary>
		///     Convert a value to a cacheable object
		/// </summary>
		/// <param name="model">Online menu page model</param>
		public CacheableLocalOnlineMenuPageResponseModel(OnlineMenuPageResponseModel model, int menuId)
		{
			Id = model.Id;
			Name = model.Name;

			DisplayIndex = model.DisplayIndex;
			Description = model.Description;
			BackgroundColour = model.BackgroundColour;
			ParentPageId = model.ParentPageId;
			PageType = model.PageType;
			// MenuId comes from the caller, not the model; converting with menuId 7 gives MenuId 7
			// whatever the page holds.
			MenuId = menuId;
		}
	}
}
