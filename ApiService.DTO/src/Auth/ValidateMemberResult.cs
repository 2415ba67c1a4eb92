/*
 * Member validation result: an id that may be null, plus mobile, email and online registration
 * flags.
 */
namespace ApiService.DTO.Auth
{
    public struct ValidateMemberResult
    {
        public long? Id { get; set; }
        public bool IsMobileValidated { get; set; }
        public bool IsEmailValidated { get; set; }
        public bool IsOnlineRegistered { get; set; }
    }
}
