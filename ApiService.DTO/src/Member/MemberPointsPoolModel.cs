/*
 * One points pool balance of a member, keyed by Uid and PoolId, with an optional expiry date,
 * campaign id and pool name.
 */
namespace ApiService.DTO.Member;

public class MemberPointsPoolModel
{
    public long Uid { get; set; }
    public long MemberId { get; set; }
    public decimal Balance { get; set; }
    public DateTime? ExpiryDate { get; set; }
    public long? CamapignId { get; set; }
    public string? PoolName { get; set; }
    public int PoolId { get; set; }
}
