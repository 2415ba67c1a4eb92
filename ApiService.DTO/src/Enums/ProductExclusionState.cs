/*
 * Product availability state; Available is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum ProductExclusionState
    {
        Available,
        Unavailable,
        SoldOut
    }
}
