/*
 * Produces the pickup-time header for the current order. Without a chosen pickup date it shows the
 * default pickup time from GetDefaultPickupTime. Otherwise it formats the chosen date through
 * FormatSelectedPickUpDate, which is public and static so other code can call it directly.
 */
using System;
using System.Globalization;
using BusinessLogic.Core.Extensions;
using NORRATEC.Extensions.Helpers;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class CurrentOrderToEstimatedTimeTextConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is SolbeLioCurrentOrder currentOrder))
                return string.Empty;

            if (!currentOrder.SelectedPickUpDate.HasValue)
            {
                // A default pickup time of zero or less hides the text. GetDefaultPickupTime is
                // called twice, once for the test and once for the format.
                return currentOrder.GetDefaultPickupTime() <= 0
                    ? string.Empty
                    : string.Format(TextResources.OrderSummaryHeaderEstTimeText,
                        currentOrder.GetDefaultPickupTime());
            }

            var selectedPickUpDate = currentOrder.SelectedPickUpDate.Value;
            return FormatSelectedPickUpDate(selectedPickUpDate);
        }

        public static string FormatSelectedPickUpDate(DateTime selectedPickUpDate)
        {
            // Only the date parts are compared, against today from DateTimeProvider. Other days
            // get the upper-cased date-and-time format, while today shows just the pickup-time
            // format.
            if (selectedPickUpDate.Date != DateTimeProvider.Today.Date)
                return string.Format(TextResources.DateWithTimeText, selectedPickUpDate).ToUpper();

            return string.Format(TextResources.OrderSummaryHeaderPickUpTimeText, selectedPickUpDate);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }
    }
}
