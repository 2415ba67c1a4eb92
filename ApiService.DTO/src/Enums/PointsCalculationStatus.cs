/*
 * Points calculation outcome; PointsCalculationOmitted is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum PointsCalculationStatus
    {
        PointsCalculationOmitted,
        Success,
        Failure
    }
}
