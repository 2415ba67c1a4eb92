/*
 * Turns a temporary card into payment or top-up request models; unlike a stored card it is
 * identified by its Token and also supplies its BillingAddress alongside the security code.
 */
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Enums.PlatformPay;
using SolbeLio.CoreModule.Models.PaymentMethods;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioTemporaryCreditCardExtensions
    {
        public static NorratecPaymentRequestModel ToPaymentRequest(
            this SolbeLioTemporaryCreditCard temporaryCreditCard,
            decimal amountToPay,
            string securityCode)
        {
            // Payment requests additionally pass the card's ExpirationDate, last in the argument
            // list.
            return new NorratecPaymentRequestModel(
                amountToPay,
                temporaryCreditCard.Token,
                temporaryCreditCard.BillingAddress,
                securityCode,
                temporaryCreditCard.ExpirationDate);
        }

        public static NorratecCardChargeTopUpRequestModel ToTopUpRequest(
            this SolbeLioTemporaryCreditCard temporaryCreditCard,
            decimal amountToPay,
            string securityCode,
            NorratecAccountProviderType accountProviderType = default)
        {
            // The account provider type falls back to the enum's default value when not given.
            return new NorratecCardChargeTopUpRequestModel(amountToPay, temporaryCreditCard.Token, accountProviderType, temporaryCreditCard.BillingAddress, securityCode);
        }
    }
}
