/*
 * Online order kind: Standard (0) or SuiteOrder (1).
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineOrderType
    {
        Standard = 0,
        SuiteOrder = 1 
    }
}
