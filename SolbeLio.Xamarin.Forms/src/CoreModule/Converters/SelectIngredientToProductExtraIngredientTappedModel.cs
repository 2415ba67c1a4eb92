/*
 * Wraps a bound SolbeLioProductExtraIngredient in a new ProductExtraIngredientTappedModel for a
 * one-way binding, and passes any other value through unchanged.
 */
using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions.Internals;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.CoreModule.Models;

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    public class SelectIngredientToProductExtraIngredientTappedModel : ValueConverterExtension, IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an extra ingredient, null included, is returned as it came,
            // not replaced by null.
            if (value is not SolbeLioProductExtraIngredient productExtraIngredient)
            {
                return value;
            }

            return new ProductExtraIngredientTappedModel(productExtraIngredient);
        }

        /// <summary>
        /// Converting back is not supported; any call throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"One way converter");
    }
}
