/*
 * Sizing option availability: unrestricted (0) or clerks only (1).
 */
namespace ApiService.DTO.Product
{
    public enum ProductSizingOptionAvailability
    {
        NoLimitations,
        AvailableOnlyForClerks
    }
}
