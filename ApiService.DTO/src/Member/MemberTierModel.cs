/*
 * Pairs a numeric tier id with its description text.
 */
namespace ApiService.DTO.Member
{
    public class MemberTierModel
    {
        public int TierId { get; set; }

        public string TierDescription { get; set; }
    }
}
