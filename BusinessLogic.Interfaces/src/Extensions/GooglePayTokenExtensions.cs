/*
 * Converts Google Pay tokens between the NORRATEC model and the API DTO. The public ToDto parses
 * the NORRATEC token's JSON string into payment data, maps it through the private overloads for
 * payment data and intermediate signing key, and pairs the result with the unchanged raw string.
 * ToNorratec goes back using only that raw string, so none of the parsed fields are read on that
 * path.
 */
using NORRATEC.Interfaces.Models.PlatformPay;
using System.Linq;
using ApiService.DTO.CreditCard.GooglePay;
using Newtonsoft.Json;

namespace BusinessLogic.Interfaces.Extensions
{
    public static class GooglePayTokenExtensions
    {
        public static GooglePayToken ToDto(this NorratecGooglePayToken norratecGooglePayToken)
        {
            // Malformed JSON makes JsonConvert throw here, and nothing in this method catches it.
            var googlePayPaymentData = JsonConvert.DeserializeObject<NorratecGooglePayPaymentData>(norratecGooglePayToken.Token);
            
            return new GooglePayToken(ToDto(googlePayPaymentData), norratecGooglePayToken.Token);
        }

        private static GooglePayPaymentData ToDto(this NorratecGooglePayPaymentData norratecPaymentData)
        {
            return new GooglePayPaymentData
            {
                ProtocolVersion = norratecPaymentData.ProtocolVersion,
                Signature = norratecPaymentData.Signature,
                IntermediateSigningKey = ToDto(norratecPaymentData.IntermediateSigningKey),
                SignedMessage = norratecPaymentData.SignedMessage
            };
        }

        private static GooglePayIntermediateSigningKey ToDto(this NorratecGooglePayIntermediateSigningKey norratecGooglePayIntermediateSigningKey)
        {
            return new GooglePayIntermediateSigningKey
            {
                SignedKey = norratecGooglePayIntermediateSigningKey.SignedKey,
                Signatures = norratecGooglePayIntermediateSigningKey.Signatures?.ToList()
            };
        }

        public static NorratecGooglePayToken ToNorratec(this GooglePayToken googlePayToken)
        {
            return new NorratecGooglePayToken(googlePayToken.RawData);
        }
    }
}
