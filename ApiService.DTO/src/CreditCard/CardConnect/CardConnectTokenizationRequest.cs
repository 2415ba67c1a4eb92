/*
 * Forms the immutable JSON request for CardConnect card tokenization, writing card number,
 * security code and expiry as account, cvv and expiry.
 */
using System;

using Newtonsoft.Json;

namespace ApiService.DTO.CreditCard.CardConnect
{
    public struct CardConnectTokenizationRequest
    {
        [JsonProperty("account")]
        public string CardNumber { get; }

        [JsonProperty("cvv")]
        public string SecurityCode { get; }

        [JsonProperty("expiry")]
        public string ExpiryDate { get; }

        public CardConnectTokenizationRequest(string cardNumber, string securityCode, DateTime expirationDate)
        {
            CardNumber = cardNumber;
            SecurityCode = securityCode;
            // The yyyyMM format keeps four year digits followed by two month digits, so the day
            // and time of the passed date are dropped.
            ExpiryDate = expirationDate.ToString("yyyyMM");
        }
    }
}
