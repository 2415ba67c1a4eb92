/*
 * Result of a points calculation: a status, an error message and the calculated PointsCost.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class PointsCalculationResult
    {
        public string ErrorMessage { get; set; }
        public PointsCalculationStatus PointsCalculationStatus { get; set; }
        public PointsCost PointsCost { get; set; }
    }
}
