/*
 * Returned by the reward popup. When IsRedeemed is false, redemption stops before any order or
 * cart change.
 */
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.RewardsModule.NavigationModels;

public readonly struct RewardPopupResultModel
{
    public bool IsRedeemed { get; }

    public RewardPopupResultModel(bool isRedeemed)
    {
        IsRedeemed = isRedeemed;
    }
}
