// Stand-in for CommunityToolkit.Maui: tells whether the value equals the converter parameter.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Compares with Equals, so a boxed 0 and 0m are not equal; two nulls are.
/// </summary>
[AcceptEmptyServiceProvider]
public class IsEqualConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        Equals(value, parameter);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(IsEqualConverter)} is a one-way converter.");
}
