/*
 * Turns a product's selected ingredients into one display line of their names joined by ", "; for
 * example, two ingredients named Cheese and Basil give "Cheese, Basil".
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.OrderingModule.Models.Product;
using BusinessLogic.Core.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Converters;

[AcceptEmptyServiceProvider]
public class SolbeLioMenuFlowProductSelectedIngredientsToTextConverter : BaseConverterOneWay<IEnumerable<SolbeLioProductIngredient>, string>
{
    /// <summary>
    /// Left unset, so it is null, unlike the empty string that ConvertFrom returns for a null list.
    /// </summary>
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(IEnumerable<SolbeLioProductIngredient> productIngredients, CultureInfo culture)
        => productIngredients != null
            ? string.Join(", ", productIngredients.Select((NorratecProductIngredient ingredient) => ingredient.Name))
            : string.Empty;
}
