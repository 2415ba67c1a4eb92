/*
 * Maps ingredients from an extras section onto online-order addition DTOs and member-favourite
 * addition DTOs, carrying the PLU, the extra price and the quantity converted to decimal.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteOrders;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductExtrasExtensions
    {
        /// <summary>
        /// Unlike the favourite mapping, this one also carries the ingredient name and applies no
        /// quantity filter, so it maps whatever ingredient it is given.
        /// </summary>
        public static OnlineOrderItemIngredientAddition ToOnlineOrderItemIngredientAddition(this NorratecProductExtraIngredient productIngredient)
        {
            return new OnlineOrderItemIngredientAddition
            {
                ExtraPrice = productIngredient.ExtraPrice,
                IngredientPlu = productIngredient.Plu,
                IngredientName = productIngredient.Name,
                Qty = (decimal)productIngredient.Quantity
            };
        }

        /// <summary>
        /// Only ingredients with a positive quantity become favourite additions; the query is lazy,
        /// so it runs again each time the result is enumerated.
        /// </summary>
        public static IEnumerable<MemberFavouriteItemAdditionModel> GetIngredientsMemberFavouriteItemAdditionModels(this NorratecProductExtraSection extras)
        {
            return extras.Ingredients.Where(ingredient => ingredient.Quantity > 0).Select(ingredient => ingredient.ToMemberFavouriteItemAdditionModel());
        }

        /// <summary>
        /// The favourite model gets no name, only the PLU, the quantity and the extra price.
        /// </summary>
        private static MemberFavouriteItemAdditionModel ToMemberFavouriteItemAdditionModel(this NorratecProductExtraIngredient productIngredient)
        {
            return new MemberFavouriteItemAdditionModel
            {
                IngredientPlu = productIngredient.Plu,
                Qty = (decimal)productIngredient.Quantity,
                ExtraPrice = productIngredient.ExtraPrice
            };
        }
    }
}
