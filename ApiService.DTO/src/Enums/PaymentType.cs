/*
 * Payment kinds; Unknown is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum PaymentType
    {
        Unknown,
        AccountCharge,
        Eftpos,
        FreeValueVocher,
        GiftCard
    }
}
