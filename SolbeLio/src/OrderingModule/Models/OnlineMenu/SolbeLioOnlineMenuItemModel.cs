/*
 * Extends the shared menu item with brand styling: the brand's colour and badge image when a brand
 * is given, plus an empty main image.
 */
using System.Drawing;
using BusinessLogic.Core.Models;
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Models;
using ApiService.DTO.OnlineMenu;

namespace SolbeLio.OrderingModule.Models.OnlineMenu;

public sealed class SolbeLioOnlineMenuItemModel : NorratecOnlineMenuItemModel
{
	public Color? IconColor { get; }
	public NorratecImageSource IconImage { get; }
	public NorratecImageSource Image { get; }
	public bool IsPriceVisible { get; }

	public SolbeLioOnlineMenuItemModel(OnlineMenuProductResponseModel onlineMenuProductResponse, SolbeLioVirtualBrand virtualBrand = null)
		: base(onlineMenuProductResponse, virtualBrand?.Id)
	{
		IconColor = virtualBrand?.BrandColor;
		IconImage = new NorratecImageSource(virtualBrand?.BadgeImage);
		Image = new NorratecImageSource();

		var price = Price;
		// The price shows when it is above zero or when the base reports a visible minimum price;
		// a null or zero price with no minimum hides it.
		IsPriceVisible = (price > 0 && price != null) || IsMinimumPriceVisible;
	}
}
