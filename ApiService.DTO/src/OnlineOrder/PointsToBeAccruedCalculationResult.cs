using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Outcome of calculating points to accrue for an order.
    /// </summary>
    public class PointsToBeAccruedCalculationResult
    {
        public string ErrorMessage { get; set; }
        /// <summary>
        /// STOP_PROCESSING if no further processing is needed
        /// PROOCEED_WITH_ORIGINAL_VALUE if the field PointsValue for each OnlienOrderItem, OnlineOrderMenuFlowActivation and OnlineOrderMenuFlowItems should be used.
        /// OVERWRITE_VALUE if the field PointsToBeAccrued should be used as points value.
        /// </summary>
        public OptionalProcessorCalculationStatus PointsToAccrueCalculationStatus { get; set; }
        /// <summary>
        /// Only read when the status asks to overwrite; otherwise may be null.
        /// </summary>
        public decimal? PointsToBeAccrued { get; set; }
    }
}
