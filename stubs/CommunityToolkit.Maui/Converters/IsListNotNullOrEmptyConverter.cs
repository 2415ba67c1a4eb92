// Stand-in for CommunityToolkit.Maui: tells whether a sequence has at least one item.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

[AcceptEmptyServiceProvider]
public class IsListNotNullOrEmptyConverter : BaseConverterOneWay<object?, bool>
{
    public override bool ConvertFrom(object? value, CultureInfo? culture) => !ConverterValues.IsNullOrEmptyList(value);
}
