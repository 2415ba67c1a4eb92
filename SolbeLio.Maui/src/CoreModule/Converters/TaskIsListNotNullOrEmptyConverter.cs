/*
 * Converts a bound value to a bool that is the negation of the IsNullOrEmpty extension, so a list
 * with items gives true. It declares IEnumerable as input, bool as output and false as the
 * fallback result.
 */
using System.Collections;
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class TaskIsListNotNullOrEmptyConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public object DefaultConvertBackReturnValue { get; }
    /// <summary>
    /// The fallback matches the result for a null or empty value.
    /// </summary>
    public object DefaultConvertReturnValue { get; } = false;
    public Type FromType { get; } = typeof(IEnumerable);
    public Type ToType { get; } = typeof(bool);
	
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return !value.IsNullOrEmpty();
    }
	
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Always throws, so this converter works only in one-way bindings.
        throw new NotImplementedException();
    }
}
