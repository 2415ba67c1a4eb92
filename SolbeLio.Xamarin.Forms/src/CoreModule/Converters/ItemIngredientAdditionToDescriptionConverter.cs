/*
 * Turns a sequence of ingredient additions into one comma-separated description. Each entry may be
 * prefixed by its quantity and followed by its formatted extra price.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using ApiService.DTO.OnlineOrder;
    using global::Xamarin.CommunityToolkit.Extensions.Internals;
    using global::Xamarin.Forms;
    using SolbeLio.CoreModule.Resources;

    [SuppressMessage("ReSharper", "AvoidSpecificTypeInValueConverter")]
    public class ItemIngredientAdditionToDescriptionConverter : ValueConverterExtension, IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not IEnumerable<OnlineOrderItemIngredientAddition> ingredients)
            {
                // A value that is not a sequence of additions, null included, is passed through
                // unchanged.
                return value;
            }

            return string.Join(
                ", ",
                ingredients
                   .Where(ingredient => !string.IsNullOrEmpty(ingredient.IngredientName))
                   .Select(FormatIngredient));

            string FormatIngredient(OnlineOrderItemIngredientAddition addition)
            {
                // The prefix appears only for quantities above one, and the "0" format rounds to a
                // whole number. Qty 2 gives "2 x ", Qty 1 gives nothing, and Qty 1.5 gives "2 x ".
                string counterText = addition.Qty > decimal.One
                    ? $"{addition.Qty:0} x "
                    : string.Empty;
                // The price appears only when positive, in parentheses after the name. For
                // example, "Cheese" with Qty 2 reads "2 x Cheese (" followed by the localized
                // price and ")".
                string extraPriceText = addition.ExtraPrice > decimal.Zero
                    ? $" ({string.Format(TextResources.PriceFormattedText, addition.ExtraPrice)})"
                    : string.Empty;
                return counterText + addition.IngredientName.Trim() + extraPriceText;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        #endregion
    }
}
