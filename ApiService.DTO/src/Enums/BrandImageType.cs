/*
 * Brand image kinds numbered 1 to 3, so the default value 0 has no name.
 */
namespace ApiService.DTO.Enums
{
    public enum BrandImageType
    {
        Main = 1,
        Badge,
        Details
    }
}
