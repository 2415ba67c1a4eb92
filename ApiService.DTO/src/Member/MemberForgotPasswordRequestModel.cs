/*
 * Carries only the member email for a forgot-password request.
 */
namespace ApiService.DTO.Member;

public class MemberForgotPasswordRequestModel
{
    public string MemberEmail { get; set; }
}
