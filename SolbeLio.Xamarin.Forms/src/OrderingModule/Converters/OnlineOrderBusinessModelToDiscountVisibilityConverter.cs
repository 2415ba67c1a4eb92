/*
 * Decides whether the discount area is visible: true when the online order has a reward redemption
 * with a redemption code, and false for values that are not orders.
 */
using System;
using System.Globalization;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Extensions;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class OnlineOrderBusinessModelToDiscountVisibilityConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // When the redemption list is null, the ?. result is a null bool?, so the binding
            // receives null rather than false.
            return value is OnlineOrderBusinessModel onlineOrder
                ? onlineOrder.OrderRewardRedemptions?.Any(rewardRedemption => rewardRedemption.Arguments.RedemptionCode != null)
                : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }
    }
}
