/*
 * Binding converter that turns a time of day, given as a TimeSpan, into a lower-case opening hours
 * string.
 */
using System;
using SolbeLio.CoreModule.Resources;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.StoresModule.Converters
{
    public class TimeSpanToOpeningHoursStringConverter : ValueConverterExtension, IValueConverter
    {
        /// <summary>
        /// Adding the span to default(DateTime), midnight of year 1, lets the TextResources date
        /// format render it. For example, 9 h 30 min formats as 09:30 under that pattern.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is TimeSpan timeSpan
                ? (default(DateTime).Add(timeSpan)).ToString(TextResources.OpeningHoursDateFormat).ToLower()
                : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
