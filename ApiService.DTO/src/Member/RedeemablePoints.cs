/*
 * Wraps one decimal points value, which is zero when unset.
 */
namespace ApiService.DTO.Member
{
    public class RedeemablePoints
    {
        public decimal Value { get; set; }
    }
}
