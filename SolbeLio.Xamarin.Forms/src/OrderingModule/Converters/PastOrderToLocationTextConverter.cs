/*
 * Describes where a past order was placed. A table number above zero selects the dine-in format
 * with the table; otherwise the pick-up format is used, and both include the location's friendly
 * name.
 */
using System;
using System.Globalization;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class PastOrderToLocationTextConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is PastOrderModel pastOrder))
                return string.Empty;

            // Zero or negative table numbers count as pick-up. A null location inserts empty text
            // for the name.
            return pastOrder.OnlineOrder.TableNumber > default(int)
                ? string.Format(TextResources.DineInTableFormat, pastOrder.Location?.FriendlyName, pastOrder.OnlineOrder.TableNumber)
                : string.Format(TextResources.PickUpFormat, pastOrder.Location?.FriendlyName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("One way converter");
        }
    }
}
