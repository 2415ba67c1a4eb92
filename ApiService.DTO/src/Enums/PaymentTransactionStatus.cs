/*
 * Payment transaction states; Pending is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum PaymentTransactionStatus
    {
        Pending,
        Success,
        Failed,
        Ambigious,
        Unknown
    }
}
