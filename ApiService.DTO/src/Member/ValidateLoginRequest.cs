using ApiService.DTO.Enums;

namespace ApiService.DTO.Member
{
    /// <summary>
    /// Request for validating member login. Indicating which login type it is.
    /// </summary>
    public class ValidateLoginRequest
    {
        /// <summary>
        /// Account login, depending on LoginType it is usually mobile number, email, or card number.
        /// </summary>
        public string Login { get; set; }
        /// <summary>
        /// Type of login, which should be validated.
        /// </summary>
        public MemberLoginType LoginType { get; set; }
        /// <summary>
        /// Needed only for mobile phone number login type, validate mobile phone is in provided country.
        /// </summary>
        public int? MobilePhoneCountryId { get; set; }
    }
}
