using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
	}
}
