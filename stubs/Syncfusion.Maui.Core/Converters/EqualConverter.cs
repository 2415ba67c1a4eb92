// Stand-in for Syncfusion.Maui.Core: tells whether the bound value equals the converter parameter.
using System.Globalization;

namespace Syncfusion.Maui.Core.Converters;

/// <summary>
/// Compares with Equals; two nulls are equal.
/// </summary>
public class EqualConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        Equals(value, parameter);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(EqualConverter)} is a one-way converter.");
}
