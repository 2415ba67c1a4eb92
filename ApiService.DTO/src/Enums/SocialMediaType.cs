/*
 * Social media kinds; the only member is 1, so 0 has no name.
 */
namespace ApiService.DTO.Enums
{
    public enum SocialMediaType
    {
        Facebook = 1
    }
}
