/*
 * Receives CardConnect's tokenization reply; Json.NET fills message, error code and token from the
 * lowercase message, errorcode and token fields.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.CreditCard.CardConnect
{
    public struct CardConnectTokenizationResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("errorcode")]
        public int ErrorCode { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
