/*
 * Maps a reward count to the caption shown on the rewards page.
 */
using CommunityToolkit.Maui.Converters;
using System.Globalization;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.RewardsModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class RewardsCountToCountTextConverter : BaseConverterOneWay<int, string?>
{
    public override string? DefaultConvertReturnValue { get; set; } = null;

    /// <summary>
    /// Counts of 0 and 1 get their own fixed texts. Every other value, negatives included, goes
    /// into the multiple-rewards format, so a count of 5 fills {0} with 5.
    /// </summary>
    public override string? ConvertFrom(int rewardsCount, CultureInfo culture)
    {
        if (rewardsCount == 0)
            return TextResources.RewardsPageNoRewardsText;

        if (rewardsCount == 1)
            return TextResources.RewardsPageOneRewardText;

        return string.Format(TextResources.RewardsPageMultipleRewardsText, rewardsCount);
    }
}
