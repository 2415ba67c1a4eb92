/*
 * True when value shares any bit with flag; a zero flag gives false.
 */
namespace SolbeLio.StoresModule.Enums;

public static class LocationListEmptyReasonExtensions
{
    public static bool HasFlagFast(this LocationListEmptyReason value, LocationListEmptyReason flag)
    {
        return (value & flag) != 0;
    }
}
