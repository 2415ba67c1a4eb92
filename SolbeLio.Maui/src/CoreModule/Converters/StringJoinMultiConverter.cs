/*
 * Joins several bound values into one string, using the converter parameter as the separator.
 * Empty strings are dropped from the join.
 */
using System.Globalization;

using System.Linq;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class StringJoinMultiConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values is null)
        {
            return string.Empty;
        }
        // Goes on only when every value is a non-null string. A null or a number among the values
        // makes `is not string` true, so the result is empty; ["a", "", "b"] with ", " gives "a,
        // b".
        if (!values.Any(value => value is not string))
        {
            // Without a string parameter the result is also empty.
            if (parameter is string separator)
            {
                return string.Join(separator, values.Select(value => value as string).Where(stringValue => !string.IsNullOrEmpty(stringValue)));
            }
        }
        return string.Empty;
    }
	
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        // Always throws, so only one-way bindings can use it.
        throw new NotImplementedException("One way converter");
    }
}
