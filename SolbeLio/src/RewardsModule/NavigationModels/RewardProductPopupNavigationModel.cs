/*
 * Navigation data for the reward product popup: the product reward to show, and whether the popup
 * adds it as new or edits it in the cart.
 */
using SolbeLio.OrderingModule.Enums;
using SolbeLio.RewardsModule.Models;

namespace SolbeLio.RewardsModule.NavigationModels
{
    public readonly struct RewardProductPopupNavigationModel
    {
        public ItemPopupMode Mode { get; }

        public SolbeLioProductReward ProductReward { get; }

        public RewardProductPopupNavigationModel(SolbeLioProductReward productReward,
                                                 ItemPopupMode mode)
        {
            ProductReward = productReward;
            Mode = mode;
        }
    }
}
