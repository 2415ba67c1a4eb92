// Stand-in for CommunityToolkit.Maui: tells whether a value is null.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

[AcceptEmptyServiceProvider]
public class IsNullConverter : BaseConverterOneWay<object?, bool>
{
    public override bool ConvertFrom(object? value, CultureInfo? culture) => value is null;
}
