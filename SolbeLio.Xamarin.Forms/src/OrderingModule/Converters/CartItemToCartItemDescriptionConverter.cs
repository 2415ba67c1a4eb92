/*
 * Builds the one-line description shown under a cart item, joining its parts with ", ". Products
 * and product rewards give their selected size name followed by each ingredient addition. Menu
 * flows and menu-flow rewards give each selected product of every checkout-visible page. Every
 * part except the size name goes through FormatNameWithQuantity, and any other non-null type
 * throws.
 */
using System;
using System.Globalization;
using System.Linq;
using BusinessLogic.Core.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.RewardsModule.Models;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class CartItemToCartItemDescriptionConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null item gives an empty description instead of reaching the exception at the end.
            if (value is null) return string.Empty;

            if (value is SolbeLioProduct product)
            {
                // With sizing, the trimmed size name comes first, so a "Medium" size plus 2 of
                // "Cheese" gives "Medium, 2 x Cheese". Without sizing only the additions are
                // joined, so a product with no additions gives an empty string.
                var description = string.Join(", ",
                    product.HasSizingOptions ?
                        new[] { product.SelectedSizingOption.Name.Trim() }
                            .Concat(product.GetOnlineOrderItemIngredientAdditions()
                                .Select(addition => FormatNameWithQuantity(addition.IngredientName, addition.Qty))) :
                            product.GetOnlineOrderItemIngredientAdditions()
                                .Select(addition => FormatNameWithQuantity(addition.IngredientName, addition.Qty)));
                return description;
            }

            if (value is SolbeLioMenuFlow menuFlow)
            {
                var description = string.Join(", ", menuFlow.CheckoutVisiblePages
                    .SelectMany(page => page.SelectedProducts
                        .Select(product => FormatNameWithQuantity(product.Name, product.Quantity))));

                return description;
            }

            // Same logic as the product branch, applied to the reward's product, so a change to
            // one branch needs the same change here.
            if (value is SolbeLioProductReward productReward)
            {
                var description = string.Join(", ",
                    productReward.Product.HasSizingOptions ?
                        new[] { productReward.Product.SelectedSizingOption.Name.Trim() }
                            .Concat(productReward.Product.GetOnlineOrderItemIngredientAdditions()
                                .Select(addition => FormatNameWithQuantity(addition.IngredientName, addition.Qty))) :
                        productReward.Product.GetOnlineOrderItemIngredientAdditions()
                            .Select(addition => FormatNameWithQuantity(addition.IngredientName, addition.Qty)));
                return description;
            }

            if (value is SolbeLioMenuFlowReward menuFlowReward)
            {
                var description = string.Join(", ", menuFlowReward.RewardMenuFlow.CheckoutVisiblePages
                    .SelectMany(page => page.SelectedProducts
                        .Select(product => FormatNameWithQuantity(product.Name, product.Quantity))));

                return description;
            }

            // Unsupported types throw rather than show a blank line; value cannot be null here
            // because null returned at the top.
            throw new ArgumentOutOfRangeException(nameof(value), value, $"{value.GetType().FullName} is not supported.");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        /// <summary>
        /// Quantities of one or less, zero included, show the bare trimmed name. Larger ones get a
        /// prefix formatted with no decimals, so 2 gives "2 x Name" and 2.6 rounds to "3 x Name".
        /// </summary>
        private static string FormatNameWithQuantity(string name, decimal quantity)
        {
            if (quantity <= decimal.One) return name.Trim();

            return $"{quantity:0} x {name.Trim()}";
        }
    }
}
