/*
 * Pairs a new password with the Guid token it is submitted under.
 */
namespace ApiService.DTO.Member;

public class MemberForgottenPasswordResetModel
{
    public string NewPassword { get; set; }
    public Guid Token { get; set; }
}
