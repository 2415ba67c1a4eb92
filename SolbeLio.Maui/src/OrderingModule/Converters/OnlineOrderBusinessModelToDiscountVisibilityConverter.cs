/*
 * Shows the discount area only when some reward redemption has a redemption code, the same test
 * the discount amount text uses. A null order or redemption list makes the lifted result null,
 * which "is true" turns into false.
 */
using ApiService.DTO.OnlineOrder;

using CommunityToolkit.Maui.Converters;

using System.Linq;

using SolbeLio.OrderingModule.Models;

using DataTransferObject = ApiService.DTO.OnlineOrder.OnlineOrderBusinessModel;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class OnlineOrderBusinessModelToDiscountVisibilityConverter : BaseConverterOneWay<DataTransferObject, bool>
{
    public override bool DefaultConvertReturnValue { get; set; } = false;

    public override bool ConvertFrom(DataTransferObject order, System.Globalization.CultureInfo culture)
        => order?.OrderRewardRedemptions?.Any(rewardRedemption => rewardRedemption.Arguments.RedemptionCode is not null) is true;
}
