/*
 * Builds the applied-discount text for an online order from its first reward redemption that
 * carries a redemption code. Percent discounts show the percentage, and amount discounts choose a
 * whole or with-cents format. An unknown or missing discount type, or no such redemption, gives an
 * empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Extensions;
using SolbeLio.CoreModule.Resources;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class OnlineOrderBusinessModelToDiscountAmountTextConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Modulus that tests whether the amount has a fractional part: 5.00 % 1 is 0, while
            // 5.50 % 1 is 0.50.
            const int centsMod = 1;
            if (!(value is OnlineOrderBusinessModel onlineOrder))
                return string.Empty;

            // A null redemption list makes the ?. chain yield null, which the next check turns
            // into empty text.
            var rewardRedemption = onlineOrder
                .OrderRewardRedemptions?
                .FirstOrDefault(rewardRedemption => rewardRedemption.Arguments.RedemptionCode != null);
            if (rewardRedemption is null)
                return string.Empty;

            var result = rewardRedemption.Result;
            if (result.DiscountType.HasValue)
            {
                return result.DiscountType.Value switch
                {
                    RewardDiscountType.Percent => string.Format(TextResources.CartHeaderButtonsComponentDiscountPercentageAppliedText, result.PercentageApplied),
                    RewardDiscountType.Amount => string.Format((result.AmountApplied % centsMod == decimal.Zero)
                        ? TextResources.CartHeaderButtonsComponentDiscountAmountAppliedText
                        : TextResources.CartHeaderButtonsComponentDiscountAmountWithCentsAppliedText, result.AmountApplied),
                    RewardDiscountType.Unknown => string.Empty,
                    _ => throw new ArgumentOutOfRangeException(nameof(result.DiscountType), result.DiscountType,
                        $"{result.DiscountType} is not supported."),
                };
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }
    }
}
