/*
 * Surcharge applied as a product (0) or as a media (1).
 */
namespace ApiService.DTO.Enums
{
    public enum OrderSurchargeType
    {
        Product,
        Media
    }
}
