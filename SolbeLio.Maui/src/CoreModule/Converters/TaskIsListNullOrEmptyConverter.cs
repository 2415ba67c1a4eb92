/*
 * Converts a bound value to the bool that the IsNullOrEmpty extension returns, the inverse of the
 * not-empty converter. It declares IEnumerable as input, bool as output and true as the fallback
 * result.
 */
using System.Collections;
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class TaskIsListNullOrEmptyConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public object DefaultConvertBackReturnValue { get; }
    /// <summary>
    /// True here matches the result for a missing or empty list.
    /// </summary>
    public object DefaultConvertReturnValue { get; } = true;
    public Type FromType { get; } = typeof(IEnumerable);
    public Type ToType { get; } = typeof(bool);
	
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value.IsNullOrEmpty();
    }
	
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Always throws, so this converter works only in one-way bindings.
        throw new NotImplementedException();
    }
}
