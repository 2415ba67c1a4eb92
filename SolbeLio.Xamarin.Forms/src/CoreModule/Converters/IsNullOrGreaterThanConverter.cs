/*
 * Returns true for a null value or for an int strictly above CompareValue, and false for
 * everything else.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;

/// <summary>
/// Result valid only when value is null or greater than CompareValue.
/// </summary>
public class IsNullOrGreaterThanConverter : ValueConverterExtension, IValueConverter
{
    /// <summary>
    /// The threshold is set from XAML. It defaults to 0, so without it any positive int passes.
    /// </summary>
    public int CompareValue { get; set; }

    #region IValueConverter

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return true;
        }

        // Only a boxed int qualifies, so a long, a decimal or a numeric string gives false even
        // when larger. With CompareValue 5, the value 5 gives false and 6 gives true.
        if (value is not int intValue)
        {
            return false;
        }

        return intValue > CompareValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
