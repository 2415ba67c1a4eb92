using ApiService.DTO.Enums;

namespace ApiService.DTO.Member
{
    /// <summary>
    /// Social media related information for a member.
    /// </summary>
    public class SocialMediaMemberModel
    {
        /// <summary>
        /// Member social media id.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Member's identifier.
        /// </summary>
        public long MemberId { get; set; }
        /// <summary>
        /// Member's social media type.
        /// </summary>
        public SocialMediaType SocialMediaType { get; set; }
        /// <summary>
        /// Member's app user id.
        /// </summary>
        public string MemberAppId { get; set; }
    }
}
