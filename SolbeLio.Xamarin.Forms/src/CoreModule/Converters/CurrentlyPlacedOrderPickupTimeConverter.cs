/*
 * Builds the pickup or delivery label for a CurrentlyPlacedOrder. It picks one of four localized
 * format strings, based on whether the order is dine-in and whether the desired date falls on a
 * later day than today.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;
using NORRATEC.Extensions.Helpers;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;

public class CurrentlyPlacedOrderPickupTimeConverter : ValueConverterExtension, IValueConverter
{
    #region IValueConverter

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not CurrentlyPlacedOrder currentlyPlacedOrder)
        {
            // Unlike most converters here, a non-order value gives an empty label instead of
            // passing through.
            return string.Empty;
        }

        // The cutoff is midnight at the start of tomorrow. Any later pickup gets the upper-cased
        // date-and-time text, and a pickup earlier today or later today gets the same-day text.
        if (currentlyPlacedOrder.DesiredPickupDate >= DateTimeProvider.Today.Date.AddDays(1))
        {
            return string.Format(
                currentlyPlacedOrder.IsDineInOrder == true ?
                TextResources.CurrentlyPlacedOrderDeliveryNextDaysText
                : TextResources.CurrentlyPlacedOrderPickUpNextDaysText,
                string.Format(TextResources.DateWithTimeText, currentlyPlacedOrder.DesiredPickupDate).ToUpper());
        }

        return string.Format(
            currentlyPlacedOrder.IsDineInOrder == true ?
            TextResources.CurrentlyPlacedOrderPickupDateDeliveryText
            : TextResources.CurrentlyPlacedOrderPickupDateLabelText,
            currentlyPlacedOrder.DesiredPickupDate);
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
