/*
 * Turns rewards that grant a menu flow into online-order menu flow activations that carry a reward
 * redemption.
 */
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions;

public static class NorratecMenuFlowRewardExtensions
{
    public static IEnumerable<OnlineOrderMenuFlowActivation> ToMenuFlowActivations(this IEnumerable<NorratecMenuFlowReward> menuFlowRewards)
    {
        // This is a lazy projection, so each enumeration builds new activations.
        return menuFlowRewards.Select(menuFlow => menuFlow.ToMenuFlowActivation());
    }
    
    private static OnlineOrderMenuFlowActivation ToMenuFlowActivation(this NorratecMenuFlowReward menuFlowReward)
    {
        // MenuFlowId, instructions and brand come from the reward's menu flow, while the
        // redemption carries the reward's own Id. The items are every page's selected products,
        // flattened in page order through the product-to-item mapping.
        return new OnlineOrderMenuFlowActivation
        {
            DisplayName = menuFlowReward.Name,
            DisplayDescription = menuFlowReward.Description,
            MenuFlowId = menuFlowReward.MenuFlow.Id,
            Quantity = menuFlowReward.Quantity,
            MenuFlowItems = menuFlowReward.MenuFlow.Pages.SelectMany(page => page.SelectedProducts).ToOnlineOrderMenuFlowItems(),
            SpecialInstructions = menuFlowReward.MenuFlow.SpecialInstructions,
            BrandId = menuFlowReward.MenuFlow.BrandId,
            RewardRedemption = new RewardRedemptionModel
            {
                Arguments = new RewardRedemptionArgumentsModel
                {
                    RewardId = menuFlowReward.Id,
                }
            }
        };
    }
}
