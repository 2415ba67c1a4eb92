/*
 * Formats a date with the format string given as the converter parameter and lower-cases the
 * result. An empty or null format gives an empty string.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class DateTimeToLowerTextConverter : BaseConverterOneWay<DateTime, string, string>
{
    public override string? DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(DateTime date, string format, CultureInfo culture) =>
        string.IsNullOrEmpty(format) ? string.Empty : date.ToString(format).ToLower();
}
