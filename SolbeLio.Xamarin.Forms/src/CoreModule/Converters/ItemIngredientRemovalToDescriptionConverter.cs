/*
 * Joins the names of removed ingredients into one comma-separated string. Each name is trimmed and
 * null or empty names are skipped; other input values pass through unchanged.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;

[SuppressMessage("ReSharper", "AvoidSpecificTypeInValueConverter")]
public class ItemIngredientRemovalToDescriptionConverter : ValueConverterExtension, IValueConverter
{
    #region IValueConverter

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not IEnumerable<OnlineOrderItemIngredientRemoval> ingredients)
        {
            return value;
        }

        var formattedIngredients =
            ingredients
               .Where(ingredient => !string.IsNullOrEmpty(ingredient.IngredientName))
               .Select(
                    ingredient =>
                    {
                        return ingredient.IngredientName.Trim();
                    });

        return string.Join(", ", formattedIngredients);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
