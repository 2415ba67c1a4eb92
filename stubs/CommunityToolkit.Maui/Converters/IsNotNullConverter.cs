// Stand-in for CommunityToolkit.Maui: tells whether a value is set.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

[AcceptEmptyServiceProvider]
public class IsNotNullConverter : BaseConverterOneWay<object?, bool>
{
    public override bool ConvertFrom(object? value, CultureInfo? culture) => value is not null;
}
