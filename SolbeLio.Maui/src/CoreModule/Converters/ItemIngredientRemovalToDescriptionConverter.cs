/*
 * Joins the trimmed names of removed ingredients with commas and skips null or empty names. Null
 * input gives an empty string.
 */
using System.Globalization;
using ApiService.DTO.OnlineOrder;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class ItemIngredientRemovalToDescriptionConverter :
    BaseConverterOneWay<IEnumerable<OnlineOrderItemIngredientRemoval>?, string>
{
    public override string? DefaultConvertReturnValue { get; set; }

    public override string? ConvertFrom(IEnumerable<OnlineOrderItemIngredientRemoval>? ingredientsAdded,
                                        CultureInfo culture)
    {
        if (ingredientsAdded == null)
        {
            return string.Empty;
        }

        // A name made only of spaces passes the filter and becomes an empty entry after Trim. For
        // example, "Onion" and "  " give "Onion, ".
        var descriptions = ingredientsAdded
                           .Where(ingredient => !string.IsNullOrEmpty(ingredient.IngredientName))
                           .Select(ingredient => ingredient.IngredientName!.Trim());

        return string.Join(", ", descriptions);
    }
}
