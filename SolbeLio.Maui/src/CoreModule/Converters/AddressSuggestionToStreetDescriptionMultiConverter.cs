/*
 * Builds an address line from several bound values and hands all formatting to
 * DeliveryHelper.FormatAddressByCountry; it converts one way only.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using SolbeLio.CoreModule.Helpers;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class AddressSuggestionToStreetDescriptionMultiConverter : MultiValueConverterExtension,
    ICommunityToolkitMultiValueConverter
{
    public object Convert(object?[]? values, Type targetType, object? parameter,
        CultureInfo culture)
    {
        // A null array or fewer than four values raises ArgumentException instead of returning a
        // fallback.
        if (values is not { Length: >= 4 })
        {
            throw new ArgumentException(
                "AddressSuggestionToStreetDescriptionMultiConverter needs at least four arguments");
        }

        // Values are read by position: city, postcode, state, country code, then an optional
        // country name. Any entry that is not a string becomes null.
        var city = values[0] as string;
        var postcode = values[1] as string;
        var state = values[2] as string;
        var countryCode = values[3] as string;
        // With exactly four values, the country name passed on is an empty string.
        var countryName = string.Empty;
        if (values.Length > 4)
        {
            countryName = values[4] as string;
        }

        return DeliveryHelper.FormatAddressByCountry(city, postcode, state, countryCode, countryName);
    }

    public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }
}
