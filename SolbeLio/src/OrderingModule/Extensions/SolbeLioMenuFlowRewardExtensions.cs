/*
 * Maps a menu flow reward to an analytics event item from the reward menu flow's Id, the name and
 * Id read through NorratecRewardBase, and the total price, quantity and given location number.
 */
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using SolbeLio.RewardsModule.Models;

namespace SolbeLio.OrderingModule.Extensions;

public static class SolbeLioMenuFlowRewardExtensions
{
    public static NorratecAnalyticsEventItemModel ToNorratecAnalyticsEventItemModel(this SolbeLioMenuFlowReward productReward, int locationNo)
    {
        return new NorratecAnalyticsEventItemModel(productReward.RewardMenuFlow.Id, ((NorratecRewardBase)productReward).Name,
            productReward.TotalPrice, productReward.Quantity, locationNo, ((NorratecRewardBase)productReward).Id);
    }
}
