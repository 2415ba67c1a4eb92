/*
 * Turns a placed order into one line of location text with the location's friendly name, checking
 * in this order: delivery, then dine-in table, then a past pickup, then a pending pickup. A
 * delivery order with a table number still reads as delivery.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.HomeModule.Converters;

[AcceptEmptyServiceProvider]
public class CurrentlyPlacedOrderToLocationTextConverter : BaseConverterOneWay<CurrentlyPlacedOrder, string>
{
    public override string DefaultConvertReturnValue { get; set; } = default!;

    public override string ConvertFrom(CurrentlyPlacedOrder? order, CultureInfo? culture)
    {
        if (order is null)
        {
            return string.Empty;
        }
        
        if (order.IsDeliveryOrder)
        {
            return string.Format(TextResources.DeliveryFromToFormat, order.Location?.FriendlyName, order.DeliveryAddress);
        }

        if (order.TableNo > 0)
        {
            return string.Format(TextResources.DineInTableFormat, order.Location?.FriendlyName, order.TableNo);
        }

        // A pickup time at or before the current local time reads as already picked up, and a
        // later time reads as a pickup.
        if (order.ActualPickupDate <= DateTime.Now)
        {
            return string.Format(TextResources.PickedUpFormat, order.Location?.FriendlyName);
        }

        return string.Format(TextResources.PickUpFormat, order.Location?.FriendlyName);
    }
}
