/*
 * Status filter selecting active, inactive or all (2) models.
 */
namespace ApiService.DTO.Enums
{
    public enum ModelStatusFilter
    {
        Active,
        Inactive,
        All
    }
}
