/*
 * A struct, so each assignment copies it; pairs a member id with an app id and a member app
 * string.
 */
namespace ApiService.DTO.Member;

public struct CreateSocialMediaMemberRequest
{
    public long MemberId { get; set; }
    public int AppId { get; set; }
    public string MemberAppId { get; set; }
}
