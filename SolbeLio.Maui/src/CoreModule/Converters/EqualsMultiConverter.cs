/*
 * Multi-binding converter that returns true when every bound value equals the first one, and false
 * when the values array is null.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;


[AcceptEmptyServiceProvider]
public class EqualsMultiConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    /// <summary>
    /// An empty array gives true because All holds vacuously, and First is only called when an
    /// element exists.
    /// </summary>
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture) =>
        values?.All(element => IsEqual(values.First(), element)) ?? false;

    public object?[]? ConvertBack(object? value, Type?[] targetTypes, object? parameter, CultureInfo culture) =>
        throw new NotImplementedException("One way converter");

    /// <summary>
    /// Two nulls are equal, and a null against a non-null is not. Otherwise the first value's
    /// Equals decides, so a boxed int 1 and a boxed long 1 compare unequal.
    /// </summary>
    private static bool IsEqual(object? first, object? second) =>
        first is null ? second is null : first.Equals(second);
}
