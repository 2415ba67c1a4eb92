/*
 * Multi-binding converter that pairs a product section and an ingredient into a
 * ProductIngredientTappedModel. Both are found by type in the bound values, in any order. A null
 * values array or a missing part gives null.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class SelectIngredientToProductIngredientTappedModel : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values == null)
        {
            return null;
        }
        
        // When several values share a type, the first one wins.
        var section = values.OfType<SolbeLioProductSection>().FirstOrDefault();
        var ingredient = values.OfType<SolbeLioProductIngredient>().FirstOrDefault();

        if (ingredient == null || section == null)
        {
            return null;
        }

        // Each call builds a new model.
        return new ProductIngredientTappedModel(section, ingredient);
    }

    /// <summary>
    /// Converting back always throws.
    /// </summary>
    public object?[]? ConvertBack(object? value, Type?[] targetTypes, object? parameter, CultureInfo culture) =>
        throw new NotImplementedException("One way converter");
}
