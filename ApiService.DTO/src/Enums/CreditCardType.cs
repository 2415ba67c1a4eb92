/*
 * Card schemes and wallets, with Unknown as 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum CreditCardType
    {
        Unknown,
        Visa,
        MasterCard,
        AmericanExpress,
        DinersClub,
        Discover,
        JCB,
        ApplePay,
        GooglePay
    }
}
