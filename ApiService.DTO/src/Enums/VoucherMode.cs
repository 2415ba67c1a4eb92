/*
 * Voucher redemption mode: single (0) or multiple (1).
 */
namespace ApiService.DTO.Enums
{
    public enum VoucherMode
    {
        SingleRedemption,
        MultipleRedemption
    }
}
