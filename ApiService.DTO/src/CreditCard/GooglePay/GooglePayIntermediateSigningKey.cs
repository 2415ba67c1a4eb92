/*
 * Holds a Google Pay intermediate signing key: the signed key string and its signatures.
 */
using System.Collections.Generic;

namespace ApiService.DTO.CreditCard.GooglePay
{
    public struct GooglePayIntermediateSigningKey
    {
        public string SignedKey { get; set; }

        public IEnumerable<string> Signatures { get; set; }
    }
}
