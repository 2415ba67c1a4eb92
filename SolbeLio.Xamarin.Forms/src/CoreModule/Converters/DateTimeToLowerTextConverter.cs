/*
 * Formats a DateTime with the format string supplied as the binding parameter, then lower-cases
 * the result. For example, format "dddd" gives "monday" instead of "Monday".
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using global::Xamarin.CommunityToolkit.Extensions.Internals;
    using global::Xamarin.Forms;

    [SuppressMessage("ReSharper", "AvoidSpecificTypeInValueConverter")]
    public class DateTimeToLowerTextConverter : ValueConverterExtension, IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not DateTime dateTime)
            {
                return string.Empty;
            }

            // A missing, non-string or empty parameter gives an empty string rather than the
            // default DateTime format.
            if (parameter is not string dateTimeFormat || string.IsNullOrEmpty(dateTimeFormat))
            {
                return string.Empty;
            }

            // Both ToString and ToLower use the thread's current culture, not the culture argument
            // passed to Convert.
            return dateTime.ToString(dateTimeFormat).ToLower();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        #endregion
    }
}
