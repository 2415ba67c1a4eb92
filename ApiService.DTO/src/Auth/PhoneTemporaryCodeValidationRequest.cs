/*
 * A temporary code token to check against a phone number and an optional country prefix.
 */
namespace ApiService.DTO.Auth
{
    public class PhoneTemporaryCodeValidationRequest
    {
        public string Token { get; set; }
        public string PhoneNumber { get; set; }
        public int? PhoneNumberCountryPrefix { get; set; }
    }
}
