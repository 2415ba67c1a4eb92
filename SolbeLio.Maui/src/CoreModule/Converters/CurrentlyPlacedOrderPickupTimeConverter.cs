/*
 * Turns a placed order into the text that says when it will be ready. Delivery orders show their
 * desired delivery time. Orders dated after today show the date with time in upper case, and other
 * orders show the pickup date through a same-day format. For the later-day and same-day cases, the
 * DineIn category takes the first resource string of each pair and every other category takes the
 * second.
 */
using System.Globalization;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using MITAREL.Agnostics.Abstractions.Helpers;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class CurrentlyPlacedOrderPickupTimeConverter : BaseConverterOneWay<CurrentlyPlacedOrder, string>
{
    public override string? DefaultConvertReturnValue { get; set; }

    public override string? ConvertFrom(CurrentlyPlacedOrder? currentlyPlacedOrder, CultureInfo culture)
    {
        // A null order gives an empty string rather than DefaultConvertReturnValue.
        if (currentlyPlacedOrder == null)
        {
            return string.Empty;
        }

        // Delivery order - delivery time
        if (currentlyPlacedOrder.IsDeliveryOrder)
        {
            // DeliveryDetails is dereferenced with the null-forgiving operator, so every delivery
            // order is expected to carry delivery details.
            return string.Format(TextResources.CurrentlyPlacedOrderDeliveryByText,
                                 currentlyPlacedOrder.OnlineOrder.DeliveryDetails!.DesiredDeliveryTime);
        }

        // For pickup future date orders:
        // 1. Delivery next days
        // 2. Pickup next days
        if (currentlyPlacedOrder.DesiredPickupDate?.Date > DateTimeProvider.Today.Date)
        {
            // A null DesiredPickupDate makes the lifted comparison false, so orders without a date
            // fall through to the same-day format. For an order dated tomorrow, the date is first
            // formatted through DateWithTimeText and upper-cased, and that text then fills the
            // outer format.
            return string.Format(currentlyPlacedOrder.OrderType.Category == OrderTypeCategory.DineIn
                                 ? TextResources.CurrentlyPlacedOrderDeliveryNextDaysText
                                 : TextResources.CurrentlyPlacedOrderPickUpNextDaysText,
                                 string.Format(TextResources.DateWithTimeText,
                                               currentlyPlacedOrder.DesiredPickupDate).ToUpper());
        }

        // For pickup orders today:
        // 1. Delivery today
        // 2. Pickup today
        return string.Format(currentlyPlacedOrder.OrderType.Category == OrderTypeCategory.DineIn 
                             ? TextResources.CurrentlyPlacedOrderPickupDateDeliveryText
                             : TextResources.CurrentlyPlacedOrderPickupDateLabelText,
                             currentlyPlacedOrder.DesiredPickupDate);
    }
}
