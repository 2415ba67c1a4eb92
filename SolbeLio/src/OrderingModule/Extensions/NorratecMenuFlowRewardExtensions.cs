/*
 * Converts a menu-flow reward into an analytics item. The item id comes from the reward's menu
 * flow, the name, total price and quantity come from the reward, and the reward's own id goes in
 * the last argument with the given location number.
 */
using BusinessLogic.Core.Models.Rewards;
using MITAREL.Analytics.Abstractions.Models;

namespace SolbeLio.OrderingModule.Extensions;

public static class NorratecMenuFlowRewardExtensions
{
    public static MitarelAnalyticsEventItemModel ToNorratecAnalyticsEventItemModel(this NorratecMenuFlowReward productReward,
        int locationNo)
    {
        return new MitarelAnalyticsEventItemModel(productReward.MenuFlow.Id, productReward.Name, productReward.TotalPrice,
            productReward.Quantity, locationNo, productReward.Id);
    }
}
