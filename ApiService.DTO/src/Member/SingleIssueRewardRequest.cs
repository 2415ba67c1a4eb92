/*
 * Wraps the voucher code string for a single reward issue request.
 */
namespace ApiService.DTO.Member
{
    public class SingleIssueRewardRequest
    {
        public string VoucherCode { get; set; }
    }
}
