/*
 * Produces the points-price text for an OnlineOrderMenuFlowActivation. The text shows the summed
 * points of all its items, or a not-available message when any item has no points cost.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;
using SolbeLio.CoreModule.Resources;

public class MenuFlowActivationItemsPointsCostToFormattedTextConverter : ValueConverterExtension, IValueConverter
{
    #region Public methods

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        OnlineOrderMenuFlowActivation menuFlowActivation = value as OnlineOrderMenuFlowActivation;
        if (menuFlowActivation is null)
        {
            // Values that are not an activation pass through unchanged.
            return value;
        }

        var itemsPointsCost = menuFlowActivation.MenuFlowItems;
        // This check has to run before the sum, because the sum dereferences PointsCost on every
        // item.
        if (itemsPointsCost is null || itemsPointsCost.Any(item => item.PointsCost is null))
        {
            return TextResources.CheckoutOrderPointsNotAvailableText;
        }

        // Items costing 100 and 250 points put 350 into the format, and an empty item list puts 0.
        return string.Format(
            TextResources.CheckoutOrderDetailsPointsFormattedText,
            menuFlowActivation.MenuFlowItems.Sum(item => item.PointsCost.Points));
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
