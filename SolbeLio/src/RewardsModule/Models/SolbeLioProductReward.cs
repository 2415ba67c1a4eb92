/*
 * Product reward that can sit in the cart, built from either the member reward API model or its
 * cached form.
 */
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.OrderingModule.Interfaces;
using ApiService.DTO.Rewards;

namespace SolbeLio.RewardsModule.Models
{
    //Models to product rewards so they are categorized for the rewards module
    public sealed class SolbeLioProductReward : NorratecProductReward, ISolbeLioCartItem
    {
        /// <summary>
        /// Uses the product's IngredientsPrice, and is zero until a product is attached.
        /// </summary>
        public override decimal TotalPrice => Product?.IngredientsPrice ?? decimal.Zero;

        /// <summary>
        /// This property is never assigned, so it is always false.
        /// </summary>
        public bool CanIncreaseQuantity { get; }

        public SolbeLioProductReward(MemberProductRewardModel productRewardModel) : base(productRewardModel)
        {
        }

        public SolbeLioProductReward(CacheableNorratecProductReward productRewardModel) : base(productRewardModel)
        {
        }
    }
}
