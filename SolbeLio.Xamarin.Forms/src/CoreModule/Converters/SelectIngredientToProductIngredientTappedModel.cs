/*
 * Builds a ProductIngredientTappedModel from a multi-binding whose values hold a
 * SolbeLioProductSection and a SolbeLioProductIngredient, in any order. It returns null when the
 * values array is null or when either object is missing.
 */
using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions.Internals;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.CoreModule.Models;
using System.Linq;

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    public class SelectIngredientToProductIngredientTappedModel : MultiValueConverterExtension, IMultiValueConverter
    {
        public object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values is null)
            {
                return null;
            }

            // OfType matches by type, not by position, and skips null entries, so unrelated bound
            // values are ignored. If two sections are bound, the first one wins.
            var productSection = values.OfType<SolbeLioProductSection>().FirstOrDefault();
            var productIngredient = values.OfType<SolbeLioProductIngredient>().FirstOrDefault();

            if (productIngredient is null || productSection is null)
            {
                return null;
            }

            return new ProductIngredientTappedModel(productSection, productIngredient);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"One way converter");
    }
}
