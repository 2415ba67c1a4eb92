/*
 * Carries an email address and an optional member id for email confirmation.
 */
namespace ApiService.DTO.Member;

public class MemberEmailConfirmationRequestModel
{
    public string MemberEmail { get; set; }
    public long? MemberId { get; set; }
}
