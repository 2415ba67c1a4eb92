// Stand-in for CommunityToolkit.Maui: joins the items of a sequence into one string.
using System.Collections;
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Items are joined with Separator; null items and items whose text is empty are skipped. A null
/// sequence gives an empty string.
/// </summary>
[AcceptEmptyServiceProvider]
public class ListToStringConverter : BaseConverterOneWay<IEnumerable?, string>
{
    public string Separator { get; set; } = string.Empty;

    public override string ConvertFrom(IEnumerable? value, CultureInfo? culture) =>
        value is null
            ? string.Empty
            : string.Join(Separator, value.Cast<object?>()
                .Select(item => item?.ToString())
                .Where(text => !string.IsNullOrEmpty(text)));
}
