/*
 * Turns an address model into a one-line city description of city, then optional postcode, then
 * optional state, for one-way XAML bindings.
 */
using System.Globalization;
using System.Text;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using SolbeLio.CoreModule.DesignModels;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class AddressSuggestionToCityDescriptionConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public Type? FromType { get; } = typeof(AddressDesignModel);
    public Type? ToType { get; } = typeof(string);

    public object? DefaultConvertReturnValue { get; }
    public object? DefaultConvertBackReturnValue { get; }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Any value that is not an AddressDesignModel, null included, shows as an empty string.
        if (value is not AddressDesignModel addressSuggestion)
        {
            return string.Empty;
        }

        // Example: city Springfield, postcode 12345 and state IL give "Springfield 12345, IL";
        // with no postcode the result is "Springfield, IL".
        StringBuilder descriptionBuilder = new StringBuilder(addressSuggestion.Address.City);
        if (!addressSuggestion.Address.Postcode.IsNullOrEmpty())
        {
            descriptionBuilder.Append($" {addressSuggestion.Address.Postcode}");
        }
        
        if (!addressSuggestion.Address.State.IsNullOrEmpty())
        {
            descriptionBuilder.Append($", {addressSuggestion.Address.State}");
        }

        return descriptionBuilder.ToString();
    }

    /// <summary>
    /// Throws on every call, so any binding using it must be one-way.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }
}
