/*
 * One-way value converter that cuts a bound string to at most Length characters for display.
 */
using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CommonModule.Converters
{
    public class StringShortenConverter : ValueConverterExtension, IValueConverter
    {
        public int? Length { get; set; }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values, and strings when Length is unset, pass through unchanged. For
            // example, Length 3 turns "abcdef" into "abc", while "ab" stays as it is.
            if (value is string stringValue)
            {
                if (Length.HasValue)
                {
                    return stringValue.Length > Length.Value
                        ? stringValue.Substring(0, Length.Value)
                        : stringValue;
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)

            => throw new NotImplementedException("One way converter");
    }
}
