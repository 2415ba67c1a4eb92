/*
 * Joins menu-flow product names with ", " into one display string; for example, products A, B and
 * C give "A, B, C", and an empty list gives empty text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using BusinessLogic.Core.Models.MenuFlow;

namespace SolbeLio.Maui.OrderingModule.Converters;

[AcceptEmptyServiceProvider]
public class SolbeLioMenuFlowProductsToNamesStringConverter : BaseConverterOneWay<IEnumerable<NorratecMenuFlowProduct>, string>
{
    /// <summary>
    /// Left unset, so it is null rather than empty text.
    /// </summary>
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(IEnumerable<NorratecMenuFlowProduct> products, CultureInfo culture)
        => products is not null
            ? string.Join(", ", products.Select((NorratecMenuFlowProduct product) => product.Name))
            : string.Empty;
}
