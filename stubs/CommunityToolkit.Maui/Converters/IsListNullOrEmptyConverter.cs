// Stand-in for CommunityToolkit.Maui: tells whether a sequence is null or has no items.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

[AcceptEmptyServiceProvider]
public class IsListNullOrEmptyConverter : BaseConverterOneWay<object?, bool>
{
    public override bool ConvertFrom(object? value, CultureInfo? culture) => ConverterValues.IsNullOrEmptyList(value);
}
