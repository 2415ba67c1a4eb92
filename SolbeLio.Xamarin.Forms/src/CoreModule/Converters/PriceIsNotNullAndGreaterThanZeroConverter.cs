/*
 * Returns true only for a boxed decimal above zero. Null, zero, negatives and other numeric types
 * such as double all give false.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;

public class PriceIsNotNullAndGreaterThanZeroConverter : ValueConverterExtension, IValueConverter
{
    #region IValueConverter

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A nullable decimal that has a value boxes as a plain decimal, so it still qualifies.
        if (value is not decimal price)
        {
            return false;
        }

        return price > decimal.Zero;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
