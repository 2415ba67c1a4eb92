namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Loyalty App Adyen payment provider settings
    /// </summary>
    public class LoyaltyAppAdyenSettingsResponse
    {
        /// <summary>
        /// Values for Environment. Region selects which of the live values applies.
        /// </summary>
        public const string EnvironmentTest = "test";
        public const string EnvironmentEU = "live";
        public const string EnvironmentAU = "live-au";
        public const string EnvironmentUS = "live-us";

        /// <summary>
        /// Gets or sets ISO country code e.g. AU
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets a Currency to use definition, it is 3 letter string, 
        /// standard as per ISO 4217. 
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets a Client key
        /// </summary>
        public string ClientKey { get; set; }

        /// <summary>
        /// Gets or sets a envioronment, use Environment* constants to set this value
        /// </summary>
        public string Environment { get; set; }
    }
}
