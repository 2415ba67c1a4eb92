/*
 * Pairs an account provider with the card payment used to top up that account.
 */
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public class CreditCardAccountTopUpBusinessModel
    {
        public AccountProviderType Provider { get; }
        public ExecutePaymentModel PaymentRequest { get; }
        /// <summary>
        /// Both values are set only here, and the get-only properties cannot change afterwards.
        /// </summary>
        public CreditCardAccountTopUpBusinessModel(AccountProviderType provider, ExecutePaymentModel paymentRequest)
        {
            Provider = provider;
            PaymentRequest = paymentRequest;
        }    
    }
}
