/*
 * Turns a time span into opening-hours text by placing it on the zero date, formatting it with a
 * resource pattern and lowercasing the result; the conversion runs one way only.
 */
using System.Globalization;

using CommunityToolkit.Maui.Converters;

using Microsoft.Maui.Controls.Xaml;

using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.StoresModule.Converters;

/// <summary>
/// Represents a MAUI opening hours converter
/// </summary>
[AcceptEmptyServiceProvider]
public class TimeSpanToOpeningHoursStringConverter : BaseConverterOneWay<TimeSpan, string>
{
    /// <inheritdoc />
    public override string? DefaultConvertReturnValue { get; set; }

    /// <inheritdoc />
    public override string? ConvertFrom(TimeSpan timeSpan, CultureInfo culture)
    {
        // Adding the span to midnight of the zero date lets date format strings render it; for
        // example, 9 hours 30 minutes becomes 09:30, and spans of 24 hours or more roll into later
        // days.
        var date = new DateTime().Add(timeSpan);
        // Formatting and lowercasing both use the current culture, not the culture argument.
        return date.ToString(TextResources.OpeningHoursDateFormat).ToLower();
    }
}
