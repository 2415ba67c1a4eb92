/*
 * Holds the property names and fixed values used to build a Google Pay payment data request as
 * JSON, including the Stripe gateway settings for card tokenization. Nested classes group keys by
 * the JSON object they belong to. The nested Types, Checkout and Status classes hold string values
 * for a field rather than property names.
 */
namespace BusinessLogic.Services.PaymentProviders
{
    internal static class GooglePayConstants
    {
        internal const string ApiVersion = "apiVersion";

        /// <summary>
        /// Together with ApiVersionMinorValue, this gives API version 2.0; both are integers, so
        /// they serialize as JSON numbers rather than strings.
        /// </summary>
        internal const int ApiVersionValue = 2;

        internal const string ApiVersionMinor = "apiVersionMinor";

        internal const int ApiVersionMinorValue = 0;

        internal const string AllowedPaymentMethods = "allowedPaymentMethods";

        internal static class GatewayParameters 
        {
            internal const string Gateway = "gateway";

            internal const string GatewayMerchantId = "gatewayMerchantId";

            /// <summary>
            /// Keys with the stripe: prefix go in the tokenization parameters alongside gateway and
            /// gatewayMerchantId. StripeVersionValue is the value sent under StripeVersionKey.
            /// </summary>
            internal const string StripeVersionKey = "stripe:version";

            internal const string StripeVersionValue = "2022-11-15";

            internal const string StripePublishableKey = "stripe:publishableKey";
        }

        internal static class CardParameters
        {
            internal const string AllowedAuthMethods = "allowedAuthMethods";

            internal const string AllowedCardNetworks = "allowedCardNetworks";
        }

        internal static class PaymentMethod
        {
            internal static class Types
            {
                /// <summary>
                /// CARD is a value for the payment method's type field, not a key.
                /// </summary>
                internal const string Card = "CARD";
            }

            internal const string Type = "type";

            internal const string Parameters = "parameters";

            internal const string TokenizationSpecification = "tokenizationSpecification";
        }

        internal static class Tokenization
        {
            internal static class Types
            {
                /// <summary>
                /// PAYMENT_GATEWAY is the tokenization type value that goes with the Gateway and
                /// GatewayMerchantId parameters above.
                /// </summary>
                internal const string PaymentGateway = "PAYMENT_GATEWAY";
            }

            internal const string Type = "type";

            internal const string Parameters = "parameters";
        }

        internal static class Merchant
        {
            internal const string MerchantName = "merchantName";
        }

        internal const string TransactionInfo = "transactionInfo";

        internal static class Transaction
        {
            internal static class Checkout
            {
                /// <summary>
                /// A value for the checkoutOption key, meant to pair with Status.Final as the
                /// totalPriceStatus value.
                /// </summary>
                internal const string CompleteImmediatePurchase = "COMPLETE_IMMEDIATE_PURCHASE";
            }

            internal static class Status
            {
                internal const string Final = "FINAL";
            }

            /// <summary>
            /// TotalPrice is a string field in the request, which is why Formatting.PriceFormat
            /// exists.
            /// </summary>
            internal const string TotalPrice = "totalPrice";
            
            internal const string TotalPriceStatus = "totalPriceStatus";
            
            internal const string CountryCode = "countryCode";
            
            internal const string CurrencyCode = "currencyCode";
            
            internal const string CheckoutOption = "checkoutOption";
        }

        internal const string MerchantInfo = "merchantInfo";

        internal static class Formatting
        {
            /// <summary>
            /// The standard .NET fixed-point format with two decimals, so 12.5 becomes "12.50". The
            /// decimal separator follows the culture used in ToString, so an invariant culture is
            /// needed to always get a dot.
            /// </summary>
            internal const string PriceFormat = "F2";
        }
    }
}
