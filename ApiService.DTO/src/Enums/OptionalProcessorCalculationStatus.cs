/*
 * Outcome of an optional processor calculation; Omitted is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum OptionalProcessorCalculationStatus
    {
        Omitted,
        Success,
        Failure
    }
}
