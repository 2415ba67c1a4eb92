/*
 * Formats the applied discount label from the first reward redemption that carries a redemption
 * code. A null order, a null redemption list or no such redemption yields empty text.
 */
using ApiService.DTO.Rewards;
using ApiService.DTO.OnlineOrder;

using CommunityToolkit.Maui.Converters;

using System;
using System.Linq;

using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;

using DataTransferObject = ApiService.DTO.OnlineOrder.OnlineOrderBusinessModel;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class OnlineOrderBusinessModelToDiscountAmountTextConverter : BaseConverterOneWay<DataTransferObject, string>
{
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(DataTransferObject order, System.Globalization.CultureInfo culture)
    {
        const int onePenny = 1;

        // Redemptions without a redemption code are skipped; the same test decides visibility in
        // OnlineOrderBusinessModelToDiscountVisibilityConverter.
        var rewardRedemption = order?.OrderRewardRedemptions?.FirstOrDefault(rewardRedemption => rewardRedemption.Arguments.RedemptionCode is not null);

        if (rewardRedemption is null)
        {
            return string.Empty;
        }

        // Percentage shows PercentageApplied. Amount picks the whole-amount text when
        // AmountApplied divides evenly by one, as 5 gives remainder 0, and the with-cents text
        // otherwise, as 5.5 gives 0.5. Free shows no text, and an unknown discount type throws.
        return rewardRedemption.Result.DiscountType switch
        {
            RewardDiscountType.Percentage => string.Format(TextResources.CartHeaderButtonsComponentDiscountPercentageAppliedText, rewardRedemption.Result.PercentageApplied),
            RewardDiscountType.Amount => string.Format(rewardRedemption.Result.AmountApplied % onePenny == 0 ? TextResources.CartHeaderButtonsComponentDiscountAmountAppliedText : TextResources.CartHeaderButtonsComponentDiscountAmountWithCentsAppliedText, rewardRedemption.Result.AmountApplied),
            RewardDiscountType.Free => string.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(rewardRedemption.Result.DiscountType), rewardRedemption.Result.DiscountType, $"{rewardRedemption.Result.DiscountType} is not supported.")
        };
    }
}
