/*
 * Immutable gift card top-up request holding the card number, PIN, provider and an optional
 * loyalty product program id.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public readonly struct GiftCardAccountTopUpBusinessModel
    {
        public string CardNumber { get; }
        public string Pin { get; }
        public AccountProviderType Provider { get; }
        /// <summary>
        /// Null means no loyalty product program was given; the constructor stores any value
        /// unchecked.
        /// </summary>
        public long? LoyaltyProductProgramId { get; }

        public GiftCardAccountTopUpBusinessModel(string cardNumber, string pin, AccountProviderType provider, long? loyaltyProductProgramId)
        {
            CardNumber = cardNumber;
            Pin = pin;
            Provider = provider;
            LoyaltyProductProgramId = loyaltyProductProgramId;
        }
    }
}
