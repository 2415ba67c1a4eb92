/*
 * Turns a stored credit card into payment or top-up request models by pairing the amount and
 * security code with the card's Id.
 */
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Enums.PlatformPay;
using SolbeLio.CoreModule.Models.PaymentMethods;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioCreditCardExtensions
    {
        public static NorratecPaymentRequestModel ToPaymentRequest(
            this SolbeLioCreditCard creditCard,
            decimal amountToPay,
            string securityCode)
        {
            // Payment requests also carry the card's ExpiryDate, which the top-up request does not
            // take.
            return new NorratecPaymentRequestModel(amountToPay, creditCard.Id, creditCard.ExpiryDate, securityCode);
        }

        public static NorratecCardChargeTopUpRequestModel ToTopUpRequest(
            this SolbeLioCreditCard creditCard,
            decimal amountToPay,
            string securityCode,
            NorratecAccountProviderType accountProviderType = default)
        {
            // When no provider type is passed, the enum's default value is sent.
            return new NorratecCardChargeTopUpRequestModel(amountToPay, accountProviderType, creditCard.Id, securityCode);
        }
    }
}
