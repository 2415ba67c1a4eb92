/*
 * Tracks one password reset token for a member, with its expiry date and its expired and completed
 * flags. IsExpired is stored as given, not computed from ExpiryDate.
 */
namespace ApiService.DTO.Member;

public class MemberPasswordResetModel
{
    public long MemberId { get; set; }
    public Guid Token { get; set; }
    public DateTime ExpiryDate { get; set; }
    public bool IsExpired { get; set; }
    public bool IsCompleted { get; set; }
}
