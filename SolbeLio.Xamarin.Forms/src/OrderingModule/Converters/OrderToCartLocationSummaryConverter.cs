/*
 * Builds the location line for the cart summary from the current order's location friendly name.
 * When a table number is set, it adds the table through a format string.
 */
using System;
using System.Globalization;
using BusinessLogic.Core.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class OrderToCartLocationSummaryConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not orders give null here, not an empty string.
            if (!(value is SolbeLioCurrentOrder currentOrder))
                return null;

            // A missing location leaves the name null, which string.Format renders as empty text.
            var locationName = currentOrder.Location?.FriendlyName;
            return currentOrder.TableNo.HasValue
                ? string.Format(TextResources.OrderSummaryHeaderLocationTableFormat, locationName, currentOrder.TableNo)
                : locationName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("One way converter");
        }
    }
}
