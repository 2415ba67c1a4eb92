using ApiService.DTO.Rewards;
using MITAREL.Agnostics.Extensions;
using BusinessLogic.Core.Models.Rewards;

namespace SolbeLio.RewardsModule.Extensions;

public static class GetMemberRewardsResponseModelExtensions
{
    /// <summary>
    /// Converts the API response model into a collection of SolbeLio rewards.
    /// </summary>
    /// <param name="model">The API response model.</param>
    /// <returns>The converted rewards collection.</returns>
    public static IEnumerable<NorratecRewardBase> MapToSolbeLioRewards(this GetMemberRewardsResponseModel model)
    {
        // The Cast makes the first sequence NorratecRewardBase so the other reward types can be
        // concatenated to it.
        var solbeLioMenuFlowRewards = model.MenuFlowRewards.Select(menuFlowReward => new NorratecMenuFlowReward(menuFlowReward)).Cast<NorratecRewardBase>();
        var solbeLioSaleDiscountRewards = model.SaleDiscountRewards.Select(discount => new NorratecSaleDiscountReward(discount));
        var solbeLioItemDiscountRewards = model.ItemDiscountRewards.Select(discount => new NorratecItemDiscountReward(discount));

        // Order is menu flow, then sale discount, then item discount rewards; ToList materialises
        // once so repeated enumeration does not rebuild reward objects.
        return solbeLioMenuFlowRewards
            .Concat(solbeLioSaleDiscountRewards)
            .Concat(solbeLioItemDiscountRewards)
            .ToList();
    }
}
