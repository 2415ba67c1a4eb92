/*
 * Links a member id to a Guid token and an integer ExpiryTime.
 */
namespace ApiService.DTO.Member;

public class MemberForgottenPasswordRequestModel
{
    public long MemberId { get; set; }
    public Guid Token { get; set; }
    public int ExpiryTime { get; set; }
}
