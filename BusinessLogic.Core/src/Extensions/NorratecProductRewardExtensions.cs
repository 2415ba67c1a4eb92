/*
 * Turns product rewards into online order line items and analytics event items. Each order item
 * carries the reward's id in a redemption entry, so the order ties that line to the redeemed
 * reward. Both conversions read the attached Product, so it must be set before either one is
 * called.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductRewardExtensions
    {
        /// <summary>
        /// ToList runs the conversion for every reward at call time rather than lazily, so a reward
        /// whose Product is null fails here.
        /// </summary>
        public static IEnumerable<OnlineOrderItemModel> ToOnlineOrderItemModels(
            this IEnumerable<NorratecProductReward> productRewards) => 
            productRewards.Select(productReward => productReward.ToOnlineOrderItemModel()).ToList();

        /// <summary>
        /// Uses the attached Product's id rather than the reward's ProductId field, and passes the
        /// reward's own Id as the last argument.
        /// </summary>
        public static NorratecAnalyticsEventItemModel ToNorratecAnalyticsEventItemModel(
            this NorratecProductReward productReward, int locationNo) => new NorratecAnalyticsEventItemModel(productReward.Product.Id,
            productReward.Name, productReward.TotalPrice, productReward.Quantity, locationNo, productReward.Id);

        /// <summary>
        /// Unit price, value and quantity come from the reward, so Value always matches
        /// UnitPrice times Quantity.
        /// </summary>
        private static OnlineOrderItemModel ToOnlineOrderItemModel(this NorratecProductReward productReward) =>
            new OnlineOrderItemModel
            {
                Id = productReward.Product.Id,
                PLU = productReward.Product.Plu,
                DisplayName = productReward.Product.SelectedSizingOption?.Name ?? productReward.Product.Name,
                UnitPrice = productReward.TotalPrice,
                Value = productReward.TotalPrice * productReward.Quantity,
                SpecialInstructions = productReward.Product.SpecialInstructions,
                Quantity = productReward.Quantity,
                IngredientsChanges = productReward.Product.GetOnlineOrderItemIngredientsChanges(),
                BrandId = productReward.Product.BrandId,
                RewardRedemptions = new List<RewardRedemptionModel>
                {
                    new RewardRedemptionModel
                    {
                        // Only RewardId is filled in, which is the link back to the redeemed
                        // reward.
                        Arguments = new RewardRedemptionArgumentsModel
                        {
                            RewardId = productReward.Id
                        }
                    }
                }
            };
    }
}
