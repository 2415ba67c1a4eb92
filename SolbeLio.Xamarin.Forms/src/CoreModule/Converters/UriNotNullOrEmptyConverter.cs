/*
 * Returns a boolean that tells whether the bound value is a Uri with non-empty text.
 */
using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions.Internals;

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    public class UriNotNullOrEmptyConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, strings and other non-Uri values give false; a Uri is judged by its ToString()
            // text.
            return value is Uri uri && !string.IsNullOrEmpty(uri.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"One way converter");
    }
}
