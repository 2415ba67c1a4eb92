using ApiService.DTO.FavoriteOrders;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions
{
    /// <summary>
    /// Maps ingredient choices to online-order and saved-favourite records for additions, removals,
    /// swaps and modifications.
    /// </summary>
    public static class NorratecProductIngredientExtensions
    {
        /// <summary>
        /// Deferred and unfiltered: every ingredient passed in becomes an addition, including ones
        /// with zero quantity.
        /// </summary>
        public static IEnumerable<OnlineOrderItemIngredientAddition> ToOnlineOrderItemIngredientAdditions(this IEnumerable<NorratecProductIngredient> productIngredients)
        {
            return productIngredients.Select(ingredient => ingredient.ToOnlineOrderItemIngredientAddition());
        }

        /// <summary>
        /// Mapping the view ingredient details to the online order ingredient removal DTO.
        /// </summary>
        public static OnlineOrderItemIngredientRemoval ToOnlineOrderItemIngredientRemoval(this NorratecProductIngredient productIngredient)
        {
            return new OnlineOrderItemIngredientRemoval
            {
                IngredientPlu = productIngredient.Plu,
                IngredientName = productIngredient.Name
            };
        }

        /// <summary>
        /// Mapping the view ingredient details and swapped ingredient details of ProductOrderIngredient to the online order ingredient swap DTO.
        /// </summary>
        public static OnlineOrderItemIngredientSwap ToOnlineOrderItemIngredientSwap(this NorratecProductIngredient productIngredient, NorratecProductIngredient oldProductIngredient)
        {
            return new OnlineOrderItemIngredientSwap
            {
                ExtraPrice = productIngredient.Price,
                NewIngredientName = productIngredient.Name,
                NewIngredientPlu = productIngredient.Plu,
                OldIngredientPlu = oldProductIngredient.Plu,
                OldIngredientName = oldProductIngredient.Name
            };
        }

        /// <summary>
        /// Mapping the view ingredient details to the online order ingredient addition DTO.
        /// </summary>
        public static OnlineOrderItemIngredientAddition ToOnlineOrderItemIngredientAddition(this NorratecProductIngredient productIngredient)
        {
            return new OnlineOrderItemIngredientAddition
            {
                ExtraPrice = productIngredient.Price,
                IngredientPlu = productIngredient.Plu,
                IngredientName = productIngredient.Name,
                Qty = (decimal)productIngredient.Quantity
            };
        }

        /// <summary>
        /// Mapping the view ingredient details to the member favorite product ingredient removal DTO.
        /// </summary>
        public static MemberFavouriteItemRemovalModel ToMemberFavouriteItemRemovalModel(this NorratecProductIngredient productIngredient)
        {
            return new MemberFavouriteItemRemovalModel
            {
                IngredientPlu = productIngredient.Plu,
            };
        }

        /// <summary>
        /// Mapping view ingredient details to the member favorite product ingredient modification DTO.
        /// </summary>
        public static MemberFavouriteItemModificationModel ToMemberFavouriteItemModificationModel(this NorratecProductIngredient productIngredient)
        {
            return new MemberFavouriteItemModificationModel
            {
                Qty = (decimal)productIngredient.Quantity,
                ExtraPrice = productIngredient.Price,
                IngredientPlu = productIngredient.Plu,
            };
        }

        /// <summary>
        /// Mapping view ingredient details to the member favorite product ingredient addition DTO.
        /// </summary>
        public static MemberFavouriteItemAdditionModel ToMemberFavouriteItemAdditionModel(this NorratecProductIngredient productIngredient)
        {
            return new MemberFavouriteItemAdditionModel
            {
                IngredientPlu = productIngredient.Plu,
                Qty = (decimal)productIngredient.Quantity,
                ExtraPrice = productIngredient.Price
            };
        }

        /// <summary>
        /// Mapping swapped ingredient details and default ingredient details to the member favorite product ingredient swap DTO.
        /// </summary>
        public static MemberFavouriteItemSwapModel ToMemberFavouriteItemSwapModel(this NorratecProductIngredient productIngredient, NorratecProductIngredient defaultIngredient)
        {
            return new MemberFavouriteItemSwapModel
            {
                ExtraPrice = productIngredient.Price,
                NewPlu = productIngredient.Plu,
                OldPlu = defaultIngredient.Plu
            };
        }
    }
}
