/*
 * Builds the two JSON requests a Google Pay client takes for card payments: the ready-to-pay check
 * and the payment data request. Both start from the same API version object and carry one card
 * payment method built from the configuration's auth methods and card networks. Only the payment
 * data request adds the tokenization specification, the transaction total and the merchant name,
 * and its tokenization parameters come from the overridable GetParametersAsync. Each call builds
 * new JSON nodes, so no state is shared between requests.
 */
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using NORRATEC.Interfaces;

namespace BusinessLogic.Services.PaymentProviders
{
    /// <summary>
    /// Builds the Google Pay API requests (version 2.0) for card payments tokenized by the
    /// configured payment gateway. Gateways that need more tokenization parameters override
    /// GetParametersAsync.
    /// </summary>
    public class GooglePaymentRequestHelperService : IGooglePaymentRequestHelperService
    {
        public async Task<JsonNode> GetReadyToPayRequestAsync(IGooglePayConfiguration configuration)
        {
            var request = GetBaseRequest();
            // There is no tokenization here because this request only asks whether the user can
            // pay, so the gateway parameters are never fetched for it.
            request[GooglePayConstants.AllowedPaymentMethods] = new JsonArray(await GetCardPaymentMethodAsync(configuration, false));

            return request;
        }

        public async Task<JsonNode> GetPaymentDataRequestAsync(decimal totalToPay, IGooglePayConfiguration configuration)
        {
            var request = GetBaseRequest();
            request[GooglePayConstants.AllowedPaymentMethods] = new JsonArray(await GetCardPaymentMethodAsync(configuration, true));
            // The total is formatted with the invariant culture, so the decimal separator does not
            // follow the device's language: 12.5 is never written as 12,5.
            request[GooglePayConstants.TransactionInfo] = new JsonObject
            {
                [GooglePayConstants.Transaction.TotalPrice] = totalToPay.ToString(GooglePayConstants.Formatting.PriceFormat, CultureInfo.InvariantCulture),
                [GooglePayConstants.Transaction.TotalPriceStatus] = GooglePayConstants.Transaction.Status.Final,
                [GooglePayConstants.Transaction.CountryCode] = configuration.CountryCode,
                [GooglePayConstants.Transaction.CurrencyCode] = configuration.CurrencyCode,
                [GooglePayConstants.Transaction.CheckoutOption] = GooglePayConstants.Transaction.Checkout.CompleteImmediatePurchase
            };
            request[GooglePayConstants.MerchantInfo] = new JsonObject
            {
                [GooglePayConstants.Merchant.MerchantName] = configuration.MerchantName
            };

            return request;
        }

        /// <summary>
        /// The tokenization parameters: the gateway and the merchant id the gateway knows.
        /// </summary>
        protected virtual Task<JsonObject> GetParametersAsync(IGooglePayConfiguration config)
        {
            // Returns an already completed task, and an override can await a lookup instead of
            // returning fixed values.
            return Task.FromResult(new JsonObject
            {
                [GooglePayConstants.GatewayParameters.Gateway] = config.GatewayMerchant,
                [GooglePayConstants.GatewayParameters.GatewayMerchantId] = config.MerchantId
            });
        }

        /// <summary>
        /// A new object is made on each call because callers add their own members to it. A shared
        /// instance would carry the payment data request's fields into the ready-to-pay request.
        /// </summary>
        private static JsonObject GetBaseRequest()
        {
            return new JsonObject
            {
                [GooglePayConstants.ApiVersion] = GooglePayConstants.ApiVersionValue,
                [GooglePayConstants.ApiVersionMinor] = GooglePayConstants.ApiVersionMinorValue
            };
        }

        /// <summary>
        /// The card payment method; the payment data request also says how the card is tokenized.
        /// </summary>
        private async Task<JsonObject> GetCardPaymentMethodAsync(IGooglePayConfiguration configuration, bool withTokenization)
        {
            // Each auth method and network is cast to JsonNode so that ToArray gives the node
            // array JsonArray's constructor takes, and an empty list gives an empty array.
            var paymentMethod = new JsonObject
            {
                [GooglePayConstants.PaymentMethod.Type] = GooglePayConstants.PaymentMethod.Types.Card,
                [GooglePayConstants.PaymentMethod.Parameters] = new JsonObject
                {
                    [GooglePayConstants.CardParameters.AllowedAuthMethods] = new JsonArray(configuration.AuthMethods.Select(method => (JsonNode)JsonValue.Create(method)).ToArray()),
                    [GooglePayConstants.CardParameters.AllowedCardNetworks] = new JsonArray(configuration.PaymentNetworks.Select(network => (JsonNode)JsonValue.Create(network)).ToArray())
                }
            };

            if (withTokenization)
            {
                paymentMethod[GooglePayConstants.PaymentMethod.TokenizationSpecification] = new JsonObject
                {
                    [GooglePayConstants.Tokenization.Type] = GooglePayConstants.Tokenization.Types.PaymentGateway,
                    [GooglePayConstants.Tokenization.Parameters] = await GetParametersAsync(configuration)
                };
            }

            return paymentMethod;
        }
    }
}
