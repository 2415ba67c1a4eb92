/*
 * One-way converter that maps a CreditCardType to its display name through the ToName extension,
 * so "Diners Club" replaces the raw enum text. Anything that is not a CreditCardType, null
 * included, is returned unchanged.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;

public class CreditCardTypeToStringConverter : ValueConverterExtension, IValueConverter
{
    #region IValueConverter

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is ApiService.DTO.Enums.CreditCardType creditCardType)
        {
            return creditCardType.ToName();
        }

        return value;
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
