/*
 * Binds a CreditCardType to its logo image by delegating to ToImageSource, one way only.
 */
using System.Globalization;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Extensions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class CreditCardTypeToImageConverter : BaseConverterOneWay<CreditCardType, ImageSource>
{
    /// <summary>
    /// Never assigned here, so it stays null unless it is set, for example from XAML.
    /// </summary>
    public override ImageSource DefaultConvertReturnValue { get; set; }

    public override ImageSource ConvertFrom(CreditCardType creditCardType, CultureInfo culture)
    {
        return creditCardType.ToImageSource();
    }
}
