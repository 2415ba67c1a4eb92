/*
 * Payment providers with explicit values starting at 1; 8 is skipped and 0 has no name.
 */
namespace ApiService.DTO.Enums
{
    public enum PaymentProvider
    {
        CardConnect = 1,
        Converge = 2,
        PaymentExpress = 3,
        FatZebra = 4,
        Adyen = 5,
        Stripe = 6,
        ValueLink = 7,
        AdyenLocal = 9,
        LinkyLocal = 10
    }
}
