/*
 * Builds a comma-separated description of added ingredients and skips entries with no name. Each
 * entry gets a quantity prefix when Qty is above one and the extra price in parentheses when it is
 * positive. Null input gives an empty string.
 */
using System.Globalization;
using ApiService.DTO.OnlineOrder;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class ItemIngredientAdditionToDescriptionConverter :
    BaseConverterOneWay<IEnumerable<OnlineOrderItemIngredientAddition>?, string>
{
    public override string? DefaultConvertReturnValue { get; set; }

    public override string? ConvertFrom(IEnumerable<OnlineOrderItemIngredientAddition>? ingredientsAdded,
                                        CultureInfo culture)
    {
        if (ingredientsAdded == null)
        {
            return string.Empty;
        }

        return string.Join(", ",
                           ingredientsAdded
                               .Where(ingredient => !string.IsNullOrEmpty(ingredient.IngredientName))
                               .Select(FormatIngredient)
                    );

        static string FormatIngredient(OnlineOrderItemIngredientAddition addition)
        {
            // The "0" format rounds Qty to a whole number. For example, Qty 2 and ExtraPrice 1.5
            // with name " Cheese " give "2 x Cheese (" followed by the formatted price and ")".
            string quantityText = addition.Qty > 1 ? string.Format("{0} x ", addition.Qty.ToString("0")) : string.Empty;
            string? additionalPrice = addition.ExtraPrice is > 0
                                          ? $" ({string.Format(TextResources.PriceFormattedText, addition.ExtraPrice)})"
                                          : string.Empty;
            // The Where filter guarantees a non-empty name here, and Trim strips the surrounding
            // whitespace.
            return $"{quantityText}{addition.IngredientName!.Trim()}{additionalPrice}";
        }
    }
}
