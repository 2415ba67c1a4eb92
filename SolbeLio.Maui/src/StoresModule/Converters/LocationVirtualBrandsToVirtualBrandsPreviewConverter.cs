using System.Globalization;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using Microsoft.Maui.Controls.Xaml;

using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.StoresModule.Converters;

/// <summary>
/// Represents a MAUI virtual brands converter
/// </summary>
[AcceptEmptyServiceProvider]
public class LocationVirtualBrandsToVirtualBrandsPreviewConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    /// <inheritdoc />
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value switch
        {
            IEnumerable<SolbeLioVirtualBrand> virtualBrands => virtualBrands.Take(3),
            _ => DefaultConvertBackReturnValue
        };

    /// <inheritdoc />
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotImplementedException("One way converter");

    /// <summary>
    /// Gets the from type
    /// </summary>
    public Type FromType { get; } = typeof(IEnumerable<SolbeLioVirtualBrand>);

    /// <summary>
    /// Gets the to type
    /// </summary>
    public Type ToType { get; } = typeof(IEnumerable<SolbeLioVirtualBrand>);

    /// <inheritdoc />
    public object? DefaultConvertReturnValue { get; } = Enumerable.Empty<SolbeLioVirtualBrand>();

    /// <inheritdoc />
    public object? DefaultConvertBackReturnValue { get; } = Enumerable.Empty<SolbeLioVirtualBrand>();
}
