/*
 * Builds the immutable request body for a CardConnect platform-pay tokenization; Json.NET writes
 * the two constructor-set values under the lowercase names encryptionhandler and devicedata.
 */
using Newtonsoft.Json;

namespace ApiService.DTO.CreditCard.CardConnect
{
    public struct CardConnectPlatformPayTokenizationRequest
    {
        [JsonProperty("encryptionhandler")]
        public string EncryptionHandler { get; }

        [JsonProperty("devicedata")]
        public string DeviceData { get; }

        public CardConnectPlatformPayTokenizationRequest(string encryptionHandler, string deviceData)
        {
            EncryptionHandler = encryptionHandler;
            DeviceData = deviceData;
        }
    }
}
