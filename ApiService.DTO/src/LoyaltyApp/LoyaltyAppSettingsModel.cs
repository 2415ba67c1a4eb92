using ApiService.DTO.CreditCard.CardConnect;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Payments;
using Newtonsoft.Json;
using System;

namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Each payment provider's settings may be null when that provider is not configured.
    /// </summary>
    public class LoyaltyAppSettingsModel
    {
        /// <summary>
        /// Id of this settings record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Turns the introduction pages on or off.
        /// </summary>
        public bool ShowIntroductionPages { get; set; }

        /// <summary>
        /// Lets a client tell whether its cached settings are out of date.
        /// </summary>
        public DateTime LastChangeDate { get; set; }

        /// <summary>
        /// Payment Express (Windcave) payment provider settings
        /// Null if settings are not set.
        /// </summary>
        public WindcaveSettings? DefaultPaymentExpressAjaxPostSettings { get; set; }

        /// <summary>
        /// Stripe Payment Provider
        /// </summary>
        public StripeSetting DefaultStripeSettings { get; set; }

        /// <summary>
        /// Null if not set
        /// </summary>
        public CardConnectSettingsResponse DefaultCardConnectSettings { get; set; }

        /// <summary>
        /// Absolute URL address to redirect after succesful tokenization.
        /// Settings is relevany for Windcave/PaymentExpress payment gateway and if required for YCA.
        /// More details: <a href="https://sec.paymentexpress.com/Developers/iframe-ajax-post">here</a>.
        /// </summary>
        public string PaymentExpressTokenizationSuccessCalbackUrl { get; set; }

        /// <summary>
        /// Absolute URL address to redirect after unsuccesful tokenization.
        /// Settings is relevany for Windcave/PaymentExpress payment gateway and if required for YCA.
        /// More details: <a href="https://sec.paymentexpress.com/Developers/iframe-ajax-post">here</a>.
        /// </summary>
        public string PaymentExpressTokenizationErrorCalbackUrl { get; set; }
        /// <summary>
        /// Adyen Settings
        /// </summary>
        public LoyaltyAppAdyenSettingsResponse DefaultAdyenSettings { get; set; }

        /// <summary>
        /// Google Maps API Key
        /// </summary>
        public string GoogleMapsApiKey { get; set; }
    }
}
