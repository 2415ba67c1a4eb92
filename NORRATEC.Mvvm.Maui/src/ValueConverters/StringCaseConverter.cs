/*
 * Changes the letter case of a bound string by the StringCaseMode given as the converter
 * parameter; non-string values or other parameters pass through unchanged.
 */
using System.Globalization;
using NORRATEC.Mvvm.Maui.Enums;
using Microsoft.Maui.Controls;

namespace NORRATEC.Mvvm.Maui.ValueConverters;

public class StringCaseConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string str && parameter is StringCaseMode mode)
        {
            // Camel uppercases only the first character and lowercases the rest, e.g. "hELLO"
            // becomes "Hello"; strings of length one or zero are returned unchanged.
            return mode switch
            {
                StringCaseMode.Lower => str.ToLower(),
                StringCaseMode.Upper => str.ToUpper(),
                StringCaseMode.Camel => str.Length > 1 ?
                    $"{char.ToUpperInvariant(str[0])}{str.Substring(1).ToLowerInvariant()}" : str,
                _ => value
            };
        }
        return value;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
}
