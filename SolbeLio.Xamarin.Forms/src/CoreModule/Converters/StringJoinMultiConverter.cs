/*
 * Joins the bound strings with the separator passed as the converter parameter, leaving out empty
 * entries.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions.Internals;

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    public class StringJoinMultiConverter : MultiValueConverterExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The join happens only when every value is a string and the parameter is a string;
            // otherwise the result is empty. A null value fails the string check, so it empties
            // the result. Example: "a", "", "b" with ", " gives "a, b".
            if (!values.Any(value => !(value is string)))
            {
                if (parameter is string separator)
                {
                    return string.Join(separator,
                        values.Select(value => value as string)
                        .Where(stringValue => !string.IsNullOrEmpty(stringValue)));
                }
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"One way converter");
    }
}
