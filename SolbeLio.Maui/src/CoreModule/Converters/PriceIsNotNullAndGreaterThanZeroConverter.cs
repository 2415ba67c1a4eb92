/*
 * Value converter that yields true only for a boxed decimal above zero. Null, other numeric types
 * such as int or double, and zero or negative decimals yield false.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class PriceIsNotNullAndGreaterThanZeroConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    /// <summary>
    /// Both defaults are false.
    /// </summary>
    public object DefaultConvertReturnValue { get; } = false;
    public object DefaultConvertBackReturnValue { get; } = false;

    public Type FromType { get; } = typeof(decimal);
    public Type ToType { get; } = typeof(bool);

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is decimal decimalValue && decimalValue > 0; 

    /// <summary>
    /// Only the forward direction is supported.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) 
        => throw new NotImplementedException();
}
