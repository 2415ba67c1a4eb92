using System.Globalization;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using NORRATEC.Extensions.Maui;
using NORRATEC.Interfaces.Models;

using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Maps;

namespace SolbeLio.Maui.StoresModule.Converters;

/// <summary>
/// Represents a MAUI map span converter
/// </summary>
[AcceptEmptyServiceProvider]
public class NorratecMapSpanToMapSpanConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    /// <summary>
    /// Gets the from type
    /// </summary>
    public Type FromType { get; } = typeof(NorratecMapSpan);

    /// <summary>
    /// Gets the to type
    /// </summary>
    public Type ToType { get; } = typeof(MapSpan);

    /// <inheritdoc />
    public object? DefaultConvertReturnValue { get; } = null;

    /// <inheritdoc />
    public object? DefaultConvertBackReturnValue { get; } = null;

    /// <inheritdoc />
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value switch
        {
            NorratecMapSpan norratecMapSpan => norratecMapSpan.ToMapSpan(),
            _ => null
        };

    /// <inheritdoc />
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value switch
        {
            MapSpan mapSpan => mapSpan.ToNorratecMapSpan(),
            _ => null
        };
}
