using System;
using System.Collections.Generic;
using ApiService.DTO.CallOut;
using ApiService.DTO.Enums;
using ApiService.DTO.NutritionalPreferences;


namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Represents Loyalty App configuration.
    /// </summary>
    public class LoyaltyAppModel
    {
        /// <summary>
        /// <see cref="LoyaltyApp.Id"/> Id of the <see cref="LoyaltyApp"/> entity
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.AppName"/> A customer friendly name of the app
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Provides UTC Date info when Loyalty App settings were changed last time
        /// </summary>
        public DateTime LastChangedDate { get; set; }


        /// <summary>
        ///  <see cref="LoyaltyApp.AppType"/> Describes a way BPAY Member record is identified and validated (e.g. username/password, card barcode, etc).
        /// </summary>
        public LoyaltyAppType AppType { get; set; }


        /// <summary>
        ///  Loyalty App settings details
        /// </summary>
        public LoyaltyAppSettingsModel AppSettings { get; set; }


        /// <summary>
        ///  Loyalty App related social medias
        /// </summary>
		public IEnumerable<LoyaltyAppSocialMediaSettingsModel> SocialMediaSettings { get; set; }

        /// <summary>
        /// Countries assigned to that Loyalty APP
        /// </summary>
        public IEnumerable<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; set; }

        /// <summary>
        /// Tag available for selecting for App content.
        /// </summary>
        public LoyaltyAppTagSettingsModel TagSettings { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.RedemptionRate"/>
        /// Relevant for YourChargeApp. Loyalty redemption rate for dollars.
        /// Value is 0 or empty for other loyalty programs.
        /// </summary>
        public decimal? RedemptionRate { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.MinimumiOSVersion"/>
        /// </summary>
	 	public string MinimumiOSVersion { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.MinimumDroidVersion"/>
        /// </summary>
        public string MinimumDroidVersion { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.DashboardForYouSection"/>
        /// Relevant for YourChargeApp. "For Your" section in app.
        /// Null if configuration not available.
        /// </summary>
        public LoyaltyAppDashboardForYouSectionModel DashboardForYouSection { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.NutritionalPreferenceSetting"/>
        /// Display Energy as
        /// </summary>
        public NutritionalPreferenceSetting NutritionalPreferenceSetting { get; set; }

        /// <summary>
        /// <see cref="LoyaltyApp.DashboardCalloutSection"/>
        /// </summary>
        public LoyaltyAppDashboardCalloutSectionModel DashboardCalloutSection { get; set; }

        /// <summary>
        /// Holds the points-to-dollars threshold used as the default for discount dollars.
        /// </summary>
        public DefaultDiscountDollarsSettings DefaultDiscountDollarsSettings { get; set; }
    }
}
