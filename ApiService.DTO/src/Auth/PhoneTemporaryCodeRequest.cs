/*
 * A phone number, with an optional country id, to send a temporary code to.
 */
namespace ApiService.DTO.Auth
{
    public struct PhoneTemporaryCodeRequest
    {
        public string PhoneNumber { get; set; }

        public int? PhoneNumberCountryId { get; set; }
    }
}
