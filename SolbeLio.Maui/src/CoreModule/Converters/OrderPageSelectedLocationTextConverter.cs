/*
 * Builds header text for the current order. Delivery orders show a delivery address formatted by
 * country. Other orders show the location's friendly name, followed by a table or seat description
 * when one is set.
 */
using System.Globalization;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class OrderPageSelectedLocationTextConverter : BaseConverterOneWay<SolbeLioCurrentOrder, string?>
{
    public override string? DefaultConvertReturnValue { get; set; }
    
    public override string? ConvertFrom(SolbeLioCurrentOrder? order, CultureInfo culture)
    {
        if (order == null)
        {
            // A null order gives an empty string rather than DefaultConvertReturnValue.
            return string.Empty;
        }
        
        // Delivery order - Show delivery address
        if (order.OrderType?.Category == OrderTypeCategory.Delivery)
        {
            // DeliveryAddress is dereferenced without a null check, so a delivery order is
            // expected to carry an address.
            return DeliveryHelper.FormatAddressByCountry(order.DeliveryAddress.Country,
                                                         order.DeliveryAddress.Building,
                                                         order.DeliveryAddress.Unit,
                                                         order.DeliveryAddress.Street,
                                                         order.DeliveryAddress.City);
        }

        // Pickup or dine in order - Show location description
        string? locationText = order.Location?.FriendlyName;
        // Without a location name nothing is shown, even when a table or seat is set.
        if (string.IsNullOrEmpty(locationText))
        {
            return string.Empty;
        }
        
        // No table / seat selected - return only location text
        string? tableDescription = GetTableDescription(order);
        if (tableDescription == null)
        {
            // The location name is shown alone when neither a table nor a seat is set.
            return locationText;
        }

        // Return location text with table / seat description
        return $"{locationText}, {tableDescription}";
    }

    /// <summary>
    /// A table number takes precedence over a seat position. When TableNo 12 and a seat are both
    /// set, only the table text is returned. Null means neither is set.
    /// </summary>
    private static string? GetTableDescription(SolbeLioCurrentOrder order)
    {
        // Table selected
        if (order.TableNo is int tableNumber)
        {
            return string.Format(TextResources.OrderMasterPageHeaderTableStringFormat, tableNumber);
        }
        
        // Seat selected
        if (order.SeatPosition is { } seatPosition)
        {
            return string.Format(TextResources.OrderMasterPageHeaderSeatStringFormat,
                                 seatPosition.RowNo,
                                 seatPosition.SeatNo);
        }

        return null;
    }
}
