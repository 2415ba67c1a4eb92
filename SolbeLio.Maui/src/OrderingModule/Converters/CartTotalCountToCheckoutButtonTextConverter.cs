/*
 * Turns the cart's item count into the checkout button label, with dedicated texts for zero and
 * one item and a format string that receives the count for every other value, negatives included.
 */
using CommunityToolkit.Maui.Converters;


using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class CartTotalCountToCheckoutButtonTextConverter : BaseConverterOneWay<int, string>
{
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(int totalCount, System.Globalization.CultureInfo culture)
        => totalCount switch
        {
            0 => TextResources.CartPopupCheckoutButtonNoItemsText,
            1 => TextResources.CartPopupCheckoutButtonOneItemText,
            _ => string.Format(TextResources.CartPopupCheckoutButtonMoreItemsText, totalCount)
        };
}
