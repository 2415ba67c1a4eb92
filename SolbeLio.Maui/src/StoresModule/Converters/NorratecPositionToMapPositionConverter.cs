using System.Globalization;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using NORRATEC.Extensions.Maui;
using NORRATEC.Interfaces.Models;

using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices.Sensors;

namespace SolbeLio.Maui.StoresModule.Converters;

/// <summary>
/// Represents a MAUI converter
/// </summary>
[AcceptEmptyServiceProvider]
public class NorratecPositionToMapPositionConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    /// <summary>
    /// Gets the from type
    /// </summary>
    public Type FromType { get; } = typeof(NorratecPosition);

    /// <summary>
    /// Gets the to type
    /// </summary>
    public Type ToType { get; } = typeof(Location);

    /// <inheritdoc />
    public object? DefaultConvertReturnValue { get; } = null;

    /// <inheritdoc />
    public object? DefaultConvertBackReturnValue { get; } = null;

    /// <inheritdoc />
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value switch
        {
            NorratecPosition norratecPosition => norratecPosition.ToLocation(),
            _ => null
        };

    /// <inheritdoc />
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value switch
        {
            Location location => location.ToNorratecPosition(),
            _ => null
        };
}
