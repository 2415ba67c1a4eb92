/*
 * Builds the cart's location heading from a two-value binding: a SolbeLioLocationModel and an
 * optional table number. Unless there are exactly two values and a location, the result is an
 * empty string. With no table number it is just the location's friendly name. Otherwise name and
 * number go through a localized format string. Binding back is not supported.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using System.Globalization;
using MITAREL.Agnostics.Abstractions.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.OrderingModule.Converters;

[AcceptEmptyServiceProvider]
public class OrderToCartLocationSummaryConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo? culture)
    {
        if (values.IsNullOrEmpty() || values!.Length != 2)
        {
            return string.Empty;
        }

        var solbeLioLocation = values.ElementAtOrDefault(0) as SolbeLioLocationModel;
        // The as int? cast yields null for anything but a boxed int, so such a value counts as no
        // table.
        var tableNumber = values.ElementAtOrDefault(1) as int?;

        if (solbeLioLocation is null)
        {
            return string.Empty;
        }

        var locationName = solbeLioLocation.FriendlyName;

        if (!tableNumber.HasValue)
        {
            return locationName;
        }

        return string.Format(
            TextResources.OrderSummaryHeaderLocationTableFormat,
            locationName,
            tableNumber);
    }

    public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }
}
