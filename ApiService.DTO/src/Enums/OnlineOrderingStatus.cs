/*
 * Whether online ordering is available (0), disabled or temporarily disabled.
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineOrderingStatus
    {
        Available,
        Disabled,
        TemporarilyDisabled
    }   
}
