/*
 * Gives the name of the menu flow behind a menu flow reward, for display as a cart item name. Any
 * other cart item, or null, yields empty text rather than DefaultConvertReturnValue, because the
 * "as" cast produces null.
 */
using ApiService.DTO.OnlineOrder;

using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Rewards;

using CommunityToolkit.Maui.Converters;


using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.Product;

using DataTransferObject = ApiService.DTO;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class RewardToCartItemNameConverter : BaseConverterOneWay<INorratecCartItem, string>
{
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(INorratecCartItem value, System.Globalization.CultureInfo culture)
    {
        var menuFlowReward = value as NorratecMenuFlowReward;
        return menuFlowReward is not null ? menuFlowReward.MenuFlow.Name : string.Empty;
    }
}
