/*
 * Pairs a promo code validation result with an optional recalculated order.
 */
using ApiService.DTO.OnlineOrder;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.CoreModule.Models
{
    public readonly struct ValidatePromoCodeResultModel
    {
        public ValidatePromoCodeResult Result { get; }
        public OnlineOrderBusinessModel? RecalculatedOrder { get; }

        /// <summary>
        /// The order defaults to null, so callers can pass just the result when there is no
        /// recalculated order.
        /// </summary>
        public ValidatePromoCodeResultModel(ValidatePromoCodeResult result, OnlineOrderBusinessModel? recalculatedOrder = default)
        {
            Result = result;
            RecalculatedOrder = recalculatedOrder;
        }
    }
}
