/*
 * Builds the header text for the current order's location: the location's friendly name, plus a
 * table or seat suffix from GetTableDescription when one applies. A missing order or an empty name
 * leaves the bound value unchanged.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;

public class OrderPageSelectedLocationTextConverter : ValueConverterExtension, global::Xamarin.Forms.IValueConverter
{
    #region Public methods

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not SolbeLioCurrentOrder solbeLioCurrentOrder)
        {
            return value;
        }

        var locationName = solbeLioCurrentOrder.Location?.FriendlyName;

        // Without a name no suffix is shown either, even when a table number is set.
        if (string.IsNullOrEmpty(locationName))
        {
            return value;
        }

        var tableDescription = GetTableDescription(solbeLioCurrentOrder);

        if (tableDescription is not null)
        {
            // For example, the name "Hall" with table 7 gives "Hall, " followed by the table
            // format filled with 7.
            return locationName + ", " + tableDescription;
        }

        return locationName;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion

    #region Static helpers

    /// <summary>
    /// The table number takes precedence over the seat position, so when both are set only the
    /// table is described. A null result means neither is set.
    /// </summary>
    private static string GetTableDescription(SolbeLioCurrentOrder order)
    {
        if (order.TableNo.HasValue)
        {
            int tableNumber = order.TableNo.Value;
            return string.Format(
                TextResources.OrderMasterPageHeaderTableStringFormat,
                tableNumber);
        }

        if (order.SeatPosition is { } position)
        {
            int seatNumber = position.SeatNo;
            int seatRowNo = position.RowNo;
            // The row is passed before the seat number, so the format's {0} is the row and {1} is
            // the seat.
            return string.Format(
                TextResources.OrderMasterPageHeaderSeatStringFormat,
                seatRowNo,
                seatNumber);
        }

        return null;
    }

    #endregion
}
