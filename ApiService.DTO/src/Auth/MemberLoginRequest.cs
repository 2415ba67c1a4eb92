/*
 * Member login credentials, the login kind, and a phone country id that defaults to 0 when unset.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    public struct MemberLoginRequest
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public MemberLoginType LoginType { get; set; }

        public int MobilePhoneCountryId { get; set; }
    }
}
