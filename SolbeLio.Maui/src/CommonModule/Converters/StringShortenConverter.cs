/*
 * Truncates a bound string to at most Length characters, one way only. Non-string input becomes an
 * empty string, and ConvertBack throws.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CommonModule.Converters;

[AcceptEmptyServiceProvider]
public class StringShortenConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public int? Length { get; set; }
    public object DefaultConvertBackReturnValue { get; set; }
    public object DefaultConvertReturnValue { get; set; }

    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is not string val) return string.Empty;

        // With Length 5, "Solbelio" becomes "Solbe". A null Length, or a string already at or
        // under the limit, passes through unchanged.
        return !Length.HasValue || val.Length <= Length.Value ? val : val[..Length.Value];
    }

    public object ConvertBack(object value, Type targetType, object? parameter,
        CultureInfo culture) => throw new NotImplementedException("One way converter");

    public Type ToType { get; } = typeof(string);
    public Type FromType { get; } = typeof(string);
}
