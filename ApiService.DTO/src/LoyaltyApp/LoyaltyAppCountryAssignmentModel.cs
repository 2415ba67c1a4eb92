using Newtonsoft.Json;

namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Represents a Country that Loyalty App is assigned to.
    /// </summary>
    public class LoyaltyAppCountryAssignmentModel
    {
        /// <summary>
        /// Surrogate of the LoyaltyAppCountryAssignment entity. Used for consistency of the DTO structure. Not to be confused with unique (LoyaltyAppId, CountryId) pair in Database 
        /// </summary>
        public int CountryId { get; set; }
        /// <summary>
        /// <see cref="Country.CountryDescription"/>
        /// </summary>
        public string CountryDescription { get; set; }
        /// <summary>
        /// Country Code phone prefix e.g. for AU it is 61, as in +61 number prefix for phone numbers (without + sign)    
        /// </summary>
        public int? PhonePrefix { get; set; }

        /// <summary>
        /// <see cref="Country.MobilePhoneMinLength"/>
        /// </summary>
        [JsonProperty("MobilePhoneMinLenght")]
        public int? MobilePhoneMinLength { get; set; }

        /// <summary>
        /// <see cref="Country.MobilePhoneMaxLength"/>
        /// </summary>
        [JsonProperty("MobilePhoneMaxLenght")]
        public int? MobilePhoneMaxLength { get; set; }

        /// <summary>
        /// If that country is default one for that Loyalty App. It means in UI it should be pre-selected.
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
