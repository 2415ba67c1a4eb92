// Stand-in for CommunityToolkit.Maui: tells whether a string has text.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// The opposite of IsStringNullOrEmptyConverter: only a non-empty string gives true.
/// </summary>
[AcceptEmptyServiceProvider]
public class IsStringNotNullOrEmptyConverter : BaseConverterOneWay<object?, bool>
{
    public override bool ConvertFrom(object? value, CultureInfo? culture) => !string.IsNullOrEmpty(value as string);
}
