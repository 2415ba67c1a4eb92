/*
 * Immutable card entered by the user, validated on construction so that an instance only exists
 * for a number passing ValidateCheckDigit, a future expiry and a digit-only security code. It also
 * works out the card type and the last four digits for display.
 */
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces.Extensions;
using System;
using System.Linq;
using MITAREL.Agnostics.Abstractions.Helpers;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Interfaces.Models
{
    public record NorratecCardModel
    {
        public NorratecCardModel(string cardNumber, DateTime expirationDate, string securityCode, NorratecCardBillingAddress billingAddress = null)
        {
            if (string.IsNullOrEmpty(cardNumber) || !cardNumber.ValidateCheckDigit())
            {
                throw new ArgumentException("Card Number is not valid", nameof(cardNumber));
            }

            // Compared with DateTimeProvider.Now, so an expiry equal to now is rejected as well.
            if (expirationDate <= DateTimeProvider.Now)
            {
                throw new ArgumentException("Expiration Date is not valid", nameof(expirationDate));
            }

            // At least three characters, every one a digit, with no upper limit: "123" and "1234"
            // pass, "12a" and "12" throw.
            if (string.IsNullOrEmpty(securityCode) || securityCode.Any(element => !char.IsDigit(element)) || securityCode.Length < 3)
            {
                throw new ArgumentException("Security Code (CVC/CVV) is not valid", nameof(securityCode));
            }

            CardNumber = cardNumber;
            ExpirationDate = expirationDate;
            SecurityCode = securityCode;

            CreditCardType = cardNumber.GetCreditCardType();
            // Keeps the last four characters, e.g. "4000001234" gives "1234".
            DisplayCardNumber = cardNumber[^4..];
            BillingAddress = billingAddress;
        }

        public string CardNumber { get; }
        public DateTime ExpirationDate { get; }
        public string SecurityCode { get; }
        public string DisplayCardNumber { get; }
        public CreditCardType CreditCardType { get; }
        public NorratecCardBillingAddress BillingAddress { get; }
    }
}
