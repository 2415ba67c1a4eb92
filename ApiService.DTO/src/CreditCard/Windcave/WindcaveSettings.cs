/*
 * Holds the Windcave URL and session token as plain settable strings.
 */
namespace ApiService.DTO.CreditCard.Windcave
{
    public struct WindcaveSettings
    {
        public string Url { get; set; }
        public string SessionToken { get; set; }
    }
}
