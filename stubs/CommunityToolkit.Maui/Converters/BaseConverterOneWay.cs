// Stand-in for CommunityToolkit.Maui: typed base of the one-way value converters.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Converts a TFrom into a TTo. A value of another type, or null where TFrom cannot hold null,
/// gives DefaultConvertReturnValue. Converting back is not supported.
/// </summary>
public abstract class BaseConverterOneWay<TFrom, TTo> : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public virtual TTo DefaultConvertReturnValue { get; set; } = default!;

    public abstract TTo ConvertFrom(TFrom value, CultureInfo? culture);

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        ConverterValues.TryCast(value, out TFrom from) ? ConvertFrom(from, culture) : DefaultConvertReturnValue;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{GetType().Name} is a one-way converter.");
}

/// <summary>
/// Converts a TFrom into a TTo with a TParam converter parameter. A value or parameter of another
/// type gives DefaultConvertReturnValue. Converting back is not supported.
/// </summary>
public abstract class BaseConverterOneWay<TFrom, TTo, TParam> : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public virtual TTo DefaultConvertReturnValue { get; set; } = default!;

    public abstract TTo ConvertFrom(TFrom value, TParam parameter, CultureInfo? culture);

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        ConverterValues.TryCast(value, out TFrom from) && ConverterValues.TryCast(parameter, out TParam typedParameter)
            ? ConvertFrom(from, typedParameter, culture)
            : DefaultConvertReturnValue;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{GetType().Name} is a one-way converter.");
}
