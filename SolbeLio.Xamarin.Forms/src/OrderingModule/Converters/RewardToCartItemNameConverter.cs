/*
 * Gives the display name of a reward in the cart: the product name for a product reward, the menu
 * flow name for a menu-flow reward, and an empty string for anything else, null included.
 */
using System;
using System.Globalization;
using SolbeLio.RewardsModule.Models;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class RewardToCartItemNameConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SolbeLioProductReward productReward)
                return productReward.Product.Name;

            if (value is SolbeLioMenuFlowReward menuFlowReward)
                return menuFlowReward.RewardMenuFlow.Name;

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }
    }
}
