/*
 * Holds the fields of a LoyaltyAppModel as a CacheableItem so that it can be kept in persistent
 * storage. The copying constructor assigns every listed property from the model, and the
 * parameterless constructor exists so LiteDB can create an empty instance and fill its public
 * settable properties when it reads the item back.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.CallOut;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.NutritionalPreferences;
using MITAREL.PersistentStorage.Abstractions;

namespace ApiService.Services.Cache
{
    public class CacheableLoyaltyAppModel : CacheableItem
    {
        /// <summary>
        /// Marked obsolete so any call from application code raises a warning. LiteDB needs a
        /// parameterless constructor to create the object before it sets its properties.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLoyaltyAppModel()
        {
        }

        /// <summary>
        /// A null model throws a NullReferenceException on the first assignment. A property added
        /// to the model is cached only if it is declared and assigned here too.
        /// </summary>
        public CacheableLoyaltyAppModel(LoyaltyAppModel loyaltyAppModel)
        {
            Id = loyaltyAppModel.Id;
            AppName = loyaltyAppModel.AppName;
            LastChangedDate = loyaltyAppModel.LastChangedDate;
            AppType = loyaltyAppModel.AppType;
            AppSettings = loyaltyAppModel.AppSettings;
            SocialMediaSettings = loyaltyAppModel.SocialMediaSettings;
            // The enumerable properties are stored as the sequences the model holds, not turned
            // into lists here.
            CountryAssignments = loyaltyAppModel.CountryAssignments;
            TagSettings = loyaltyAppModel.TagSettings;
            // A null redemption rate stays null, because the property is nullable.
            RedemptionRate = loyaltyAppModel.RedemptionRate;
            // The minimum versions are kept as strings and are not parsed here.
            MinimumiOSVersion = loyaltyAppModel.MinimumiOSVersion;
            MinimumDroidVersion = loyaltyAppModel.MinimumDroidVersion;
            DashboardForYouSection = loyaltyAppModel.DashboardForYouSection;
            NutritionalPreferenceSetting = loyaltyAppModel.NutritionalPreferenceSetting;
            DashboardCalloutSection = loyaltyAppModel.DashboardCalloutSection;
            DefaultDiscountDollarsSettings = loyaltyAppModel.DefaultDiscountDollarsSettings;
        }

        /// <summary>
        /// Every property has a public setter, which the LiteDB path through the parameterless
        /// constructor relies on to restore the values.
        /// </summary>
        public int Id { get; set; }

        public string AppName { get; set; }

        public DateTime LastChangedDate { get; set; }

        public LoyaltyAppType AppType { get; set; }

        public LoyaltyAppSettingsModel AppSettings { get; set; }

        public IEnumerable<LoyaltyAppSocialMediaSettingsModel> SocialMediaSettings { get; set; }

        public IEnumerable<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; set; }

        public LoyaltyAppTagSettingsModel TagSettings { get; set; }

        public decimal? RedemptionRate { get; set; }

        public string MinimumiOSVersion { get; set; }

        public string MinimumDroidVersion { get; set; }

        public LoyaltyAppDashboardForYouSectionModel DashboardForYouSection { get; set; }

        public NutritionalPreferenceSetting NutritionalPreferenceSetting { get; set; }
        
        public LoyaltyAppDashboardCalloutSectionModel DashboardCalloutSection { get; set; }
        
        public DefaultDiscountDollarsSettings DefaultDiscountDollarsSettings { get; set; }
    }
}
