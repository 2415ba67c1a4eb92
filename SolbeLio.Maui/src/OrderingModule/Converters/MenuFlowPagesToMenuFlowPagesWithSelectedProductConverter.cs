/*
 * Filters a menu flow's pages down to those with at least one selected product, and a null input
 * gives null. The result is a deferred LINQ query, so it re-reads the pages each time it is
 * enumerated.
 */
using CommunityToolkit.Maui.Converters;

using System.Collections.Generic;
using System.Linq;

using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class MenuFlowPagesToMenuFlowPagesWithSelectedProductConverter : BaseConverterOneWay<IEnumerable<SolbeLioMenuFlowPageModel>, IEnumerable<SolbeLioMenuFlowPageModel>>
{
    public override IEnumerable<SolbeLioMenuFlowPageModel> DefaultConvertReturnValue { get; set; }

    public override IEnumerable<SolbeLioMenuFlowPageModel>? ConvertFrom(IEnumerable<SolbeLioMenuFlowPageModel> pages, System.Globalization.CultureInfo culture)
    {
        if (pages == null)
        {
            return null;
        }

        return pages.Where(page => page.SelectedProducts.Any());
    }
}
