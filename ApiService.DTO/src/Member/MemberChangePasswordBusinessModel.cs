/*
 * Holds the same two password fields as ChangeMemberPasswordRequest, but marked non-null through
 * null! initialisers.
 */
namespace ApiService.DTO.Member;

public class MemberChangePasswordBusinessModel
{
    public string OldPassword { get; set; } = null!;
    public string NewPassword { get; set; } = null!;
}
