/*
 * Reports only whether the single reward issue succeeded; the flag is false by default.
 */
namespace ApiService.DTO.Member
{
    public class SingleIssueRewardResponse
    {
        public bool Successful { get; set; }
    }
}
