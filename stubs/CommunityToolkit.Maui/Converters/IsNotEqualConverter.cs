// Stand-in for CommunityToolkit.Maui: tells whether the value differs from the converter parameter.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// The opposite of IsEqualConverter: compares with Equals.
/// </summary>
[AcceptEmptyServiceProvider]
public class IsNotEqualConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        !Equals(value, parameter);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(IsNotEqualConverter)} is a one-way converter.");
}
