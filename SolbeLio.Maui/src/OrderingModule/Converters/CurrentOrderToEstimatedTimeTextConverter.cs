/*
 * Produces the estimated-time header of an order summary from a multi-binding whose values are
 * found by type, so their order in the binding doesn't matter. A chosen pick-up date wins, then
 * the order model's estimate, then the current order's default pickup time. With no current order
 * the result is empty.
 */
using ApiService.DTO.OnlineOrder;

using BusinessLogic.Core.Extensions;

using MITAREL.Agnostics.Abstractions.Helpers;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using System;
using System.Globalization;
using System.Linq;

using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;

using DataTransferObject = ApiService.DTO;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class CurrentOrderToEstimatedTimeTextConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var currentOrder = values?.OfType<SolbeLioCurrentOrder>().FirstOrDefault();
        var onlineOrderBusinessModel = values?.OfType<OnlineOrderBusinessModel>().FirstOrDefault();
        // The delivery estimate is preferred; the preparation time is used only when there is no
        // delivery estimate.
        int? estimatedOrderTypeTimeInMinutes = onlineOrderBusinessModel?.DeliveryDetails?.EstimatedDeliveryTimeInMinutes ?? onlineOrderBusinessModel?.EstimatedPreparationTimeInMinutes;

        if (currentOrder is null)
        {
            return string.Empty;
        }

        if (currentOrder.SelectedPickUpDate is not null)
        {
            return FormatSelectedPickUpDate(currentOrder.SelectedPickUpDate.Value);
        }

        if (estimatedOrderTypeTimeInMinutes is not null)
        {
            // Whole hours pass the hour count, so 120 gives 2. Otherwise integer division and
            // remainder build "h:mm", so 90 gives "1:30" and 65 gives "1:05".
            if (estimatedOrderTypeTimeInMinutes >= 60)
            {
                return estimatedOrderTypeTimeInMinutes % 60 == 0
                    ? string.Format(TextResources.OrderSummaryHeaderEstTimeInHoursText, estimatedOrderTypeTimeInMinutes / 60)
                    : string.Format(TextResources.OrderSummaryHeaderEstTimeInHoursText, $"{estimatedOrderTypeTimeInMinutes / 60}:{estimatedOrderTypeTimeInMinutes % 60:00}");
            }

            return string.Format(TextResources.OrderSummaryHeaderEstTimeInMinutesText, estimatedOrderTypeTimeInMinutes);
        }

        // A default pickup time of zero or less yields empty text.
        return currentOrder.GetDefaultPickupTime() > 0
            ? string.Format(TextResources.OrderSummaryHeaderEstTimeInMinutesText, currentOrder.GetDefaultPickupTime())
            : string.Empty;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotImplementedException("One way converter");

    /// <summary>
    /// Same-day dates use the pick-up time text, and any other day uses the date-with-time text in
    /// upper case. Today is taken from DateTimeProvider.
    /// </summary>
    private static string FormatSelectedPickUpDate(DateTime selectedPickUpDate)
        => selectedPickUpDate.Date == DateTimeProvider.Today.Date
            ? string.Format(TextResources.OrderSummaryHeaderPickUpTimeText, selectedPickUpDate)
            : string.Format(TextResources.DateWithTimeText, selectedPickUpDate).ToUpper();
}
