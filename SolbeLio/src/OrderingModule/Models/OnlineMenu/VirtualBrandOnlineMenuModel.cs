using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ApiService.DTO.OnlineMenu;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Extensions;

namespace SolbeLio.OrderingModule.Models.OnlineMenu
{
	/// <summary>
	/// Brand menu with its logo, colour and brand id.
	/// </summary>
	public class VirtualBrandOnlineMenuModel : OnlineMenuModel
	{
		public Uri Logo { get; }
		public Color? VirtualBrandColor { get; }
		public int VirtualBrandId { get; }

		/// <summary>
		/// Null pages become an empty sequence before reaching the base.
		/// </summary>
		public VirtualBrandOnlineMenuModel(int id, string name, Uri logo, int virtualBrandId, Color? virtualBrandColor, IEnumerable<OnlineMenuPageModel> pages) : base(id, name, pages ?? Enumerable.Empty<OnlineMenuPageModel>())
		{
			Logo = logo;
			VirtualBrandId = virtualBrandId;
			VirtualBrandColor = virtualBrandColor;
		}

		/// <summary>
		/// A brand menu as the API returns it; the brand gives the logo (its badge image) and the
		/// colour, and a brand the location does not know leaves both empty. Only menus of a virtual
		/// location are brand menus.
		/// </summary>
		public VirtualBrandOnlineMenuModel(OnlineMenuResponseModel onlineMenuResponseModel, SolbeLioVirtualBrand? virtualBrand) : base(onlineMenuResponseModel)
		{
			Logo = virtualBrand?.BadgeImage;
			VirtualBrandId = onlineMenuResponseModel.VirtualLocationNo!.Value;
			VirtualBrandColor = virtualBrand?.BrandColor;
		}
	}
}
