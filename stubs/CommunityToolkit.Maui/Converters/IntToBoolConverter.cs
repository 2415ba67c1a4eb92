// Stand-in for CommunityToolkit.Maui: any non-zero int is true.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

[AcceptEmptyServiceProvider]
public class IntToBoolConverter : BaseConverterOneWay<int, bool>
{
    public override bool ConvertFrom(int value, CultureInfo? culture) => value != 0;
}
