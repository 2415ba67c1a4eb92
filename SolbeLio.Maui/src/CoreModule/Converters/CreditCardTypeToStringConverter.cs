/*
 * Binds a CreditCardType to its display name through ToName, one way only.
 */
using System.Globalization;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using SolbeLio.Maui.CoreModule.Extensions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class CreditCardTypeToStringConverter : BaseConverterOneWay<CreditCardType, string>
{
    /// <summary>
    /// Stays null unless a value is assigned, for example from XAML.
    /// </summary>
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(CreditCardType creditCardType, CultureInfo culture)
    {
        return creditCardType.ToName();
    }
}
