/*
 * Carries the old and new password strings for a password change request.
 */
namespace ApiService.DTO.Member;

public class ChangeMemberPasswordRequest
{
    public string OldPassword { get; set; }
    public string NewPassword { get; set; }
}
