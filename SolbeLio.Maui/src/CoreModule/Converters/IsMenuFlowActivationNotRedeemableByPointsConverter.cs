/*
 * Reports whether a menu flow activation cannot be paid for with points.
 */
using System.Globalization;
using ApiService.DTO.OnlineOrder;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class IsMenuFlowActivationNotRedeemableByPointsConverter :
    BaseConverterOneWay<OnlineOrderMenuFlowActivation?, bool>
{
    public override bool DefaultConvertReturnValue { get; set; } = false;

    public override bool ConvertFrom(OnlineOrderMenuFlowActivation? menuFlowActivation, CultureInfo culture)
    {
        if (menuFlowActivation == null)
        {
            // A null activation counts as redeemable and gives false.
            return false;
        }

        // A null MenuFlowItems makes the comparison true, as does any item lacking a PointsCost.
        // An empty list makes Any false, so the result is false.
        return menuFlowActivation.MenuFlowItems?.Any(item => item.PointsCost == null) != false;
    }
}
