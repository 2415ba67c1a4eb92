/*
 * Gives true only for a non-null Uri whose string form is not empty, and false otherwise.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class UriNotNullOrEmptyConverter : BaseConverterOneWay<Uri?, bool>
{
    public override bool DefaultConvertReturnValue { get; set; } = false;

    public override bool ConvertFrom(Uri? uri, CultureInfo? culture)
    {
        // The null check comes first, so ToString is never called on null.
        return uri != null && !string.IsNullOrEmpty(uri.ToString());
    }
}
