/*
 * Produces the points text for a menu flow activation. A null activation gives an empty string. A
 * null item list, or any item without a PointsCost, gives the not-available text. Otherwise the
 * points of all items are summed into a formatted string.
 */
using System.Globalization;
using ApiService.DTO.OnlineOrder;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class MenuFlowActivationItemsPointsCostToFormattedTextConverter :
    BaseConverterOneWay<OnlineOrderMenuFlowActivation?, string>
{
    public override string? DefaultConvertReturnValue { get; set; }

    public override string? ConvertFrom(OnlineOrderMenuFlowActivation? menuFlowActivation, CultureInfo culture)
    {
        if (menuFlowActivation == null)
        {
            return string.Empty;
        }

        // Menu flow is not available for points
        if (menuFlowActivation.MenuFlowItems?.Any(item => item.PointsCost == null) != false)
        {
            // This uses the same test as IsMenuFlowActivationNotRedeemableByPointsConverter.
            return TextResources.CheckoutOrderPointsNotAvailableText;
        }
        
        // Every item has a PointsCost here, and an empty list sums to 0. For example, items
        // costing 100 and 250 points give 350.
        return string.Format(TextResources.CheckoutOrderDetailsPointsFormattedText,
                             menuFlowActivation.MenuFlowItems.Sum(item => item.PointsCost!.Points));
    }
}
