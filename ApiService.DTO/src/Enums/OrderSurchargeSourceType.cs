/*
 * Where an order surcharge came from; Internal is 0 and Unknown is 1.
 */
namespace ApiService.DTO.Enums
{
    public enum OrderSurchargeSourceType
    {
        Internal,
        Unknown,
        UberDirect,
        DoordashDrive
    }
}
