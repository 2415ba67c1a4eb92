/*
 * Formats a CurrentlyPlacedOrder as display text for a binding, in one direction only: dine-in
 * text when a positive table number exists, otherwise pick-up text.
 */
using System;
using System.Globalization;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Converters
{
    public class CurrentlyPlacedOrderToLocationTextConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any other type yields an empty string.
            if (value is not CurrentlyPlacedOrder currentlyPlacedOrder)
                return string.Empty;

            // A null table number becomes 0, so TableNo 5 gives dine-in text with 5, while null, 0
            // or a negative number gives pick-up text; a null Location passes a null name, which
            // string.Format renders as empty.
            if ((currentlyPlacedOrder.TableNo ?? 0) > 0)
                return string.Format(TextResources.DineInTableFormat, currentlyPlacedOrder.Location?.FriendlyName, currentlyPlacedOrder.TableNo);

            return string.Format(TextResources.PickUpFormat, currentlyPlacedOrder.Location?.FriendlyName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new InvalidOperationException("One way converter");
    }
}
