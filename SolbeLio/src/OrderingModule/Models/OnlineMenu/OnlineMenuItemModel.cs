/*
 * Wraps an online menu product response for display, adding the virtual brand's colour and badge
 * icon and deciding whether a price is shown.
 */
using System.Drawing;
using BusinessLogic.Core.Models;
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Models;
using ApiService.DTO.OnlineMenu;

namespace SolbeLio.OrderingModule.Models.OnlineMenu
{
    public sealed class OnlineMenuItemModel : NorratecOnlineMenuItemModel
    {
        public Color? IconColor { get; }

        public NorratecImageSource IconImage { get; }

        public NorratecImageSource Image { get; }

        public bool IsPriceVisible { get; }

        public OnlineMenuItemModel(OnlineMenuProductResponseModel onlineMenuProductResponse,
                                   SolbeLioVirtualBrand virtualBrand = null) : base(onlineMenuProductResponse,
                                                                                      virtualBrand?.Id)
        {
            IconColor = virtualBrand?.BrandColor;
            IconImage = new NorratecImageSource(virtualBrand?.BadgeImage);
            Image = new NorratecImageSource();
            // A null Price makes the comparison false, so the price shows only when it is above
            // zero or the minimum price flag is set; a price of 0 with the flag off hides it.
            IsPriceVisible = (Price > decimal.Zero && Price != null) || IsMinimumPriceVisible;
        }
    }
}
