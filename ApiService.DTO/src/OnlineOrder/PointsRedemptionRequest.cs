using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// How much of an order to pay by points and what to do if the balance falls short.
    /// </summary>
    public class PointsRedemptionRequest
    {
        /// <summary>
        /// PAY_WHAT_YOU_CAN - if the amount wasn't enough to cover the amount due,
        /// PAY_EXACT_AMOUNT - should fail the transaction on redeeming step
        /// </summary>
        public PointsPaymentAppliedBehaviourEnum AppliedBehaviour { get; set; }

        /// <summary>
        /// A Points and a money cost types of an order or an item
        /// </summary>
        public PointsCost OrderAmountToBePaidByPoints { get; set; }
    }
}
