/*
 * Joins the names of a sequence of product ingredients with ", " so a menu flow product's selected
 * ingredients show as one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class SolbeLioMenuFlowProductSelectedIngredientsToTextConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty sequence gives an empty string, while other values, null included, pass
            // through unchanged.
            if (value is IEnumerable<SolbeLioProductIngredient> productIngredients)
                return string.Join(", ", productIngredients.Select(ingredient => ingredient.Name));

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }
    }
}
