/*
 * Carries two long identifiers, Id and MemberId, as the response shape.
 */
namespace ApiService.DTO.Member;

public class CreateSocialMediaMemberResponse
{
    public long Id { get; set; }
    public long MemberId { get; set; }
}
