// Stand-in for CommunityToolkit.Maui: tells whether a string is null or empty.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// A value that is not a string counts as no string, so it gives true.
/// </summary>
[AcceptEmptyServiceProvider]
public class IsStringNullOrEmptyConverter : BaseConverterOneWay<object?, bool>
{
    public override bool ConvertFrom(object? value, CultureInfo? culture) => string.IsNullOrEmpty(value as string);
}
