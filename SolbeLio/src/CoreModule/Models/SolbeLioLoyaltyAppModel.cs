/*
 * Immutable snapshot of loyalty-app configuration taken from a LoyaltyAppModel: payment
 * tokenization callback URLs, country and social-media settings, redemption rate and dashboard
 * sections. Collections are turned into empty sequences when missing. The default country
 * assignment is resolved once, during construction.
 */
using ApiService.DTO.CallOut;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.NutritionalPreferences;

namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioLoyaltyAppModel
    {
        public int LoyaltyAppId { get; }

        public IEnumerable<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; }

        public IEnumerable<LoyaltyAppSocialMediaSettingsModel> SocialMediaSettings { get; }

        public string WindcaveErrorCallbackUrl { get; }

        public string WindcaveSuccessCallbackUrl { get; }

        public decimal? RedemptionRate { get; }

        public NutritionalPreferenceSetting NutritionalPreferenceSetting { get; }

        public LoyaltyAppDashboardForYouSectionModel DashboardForYouSection { get; }

        public LoyaltyAppDashboardCalloutSectionModel DashboardCallOutSection { get; }

        public DefaultDiscountDollarsSettings DefaultDiscountDollarsSettings { get; }

        public LoyaltyAppCountryAssignmentModel DefaultCountryAssignment { get; }

        public SolbeLioLoyaltyAppModel(LoyaltyAppModel loyaltyAppModel)
        {
            LoyaltyAppId = loyaltyAppModel.Id;
            // AppSettings must be non-null here, since both tokenization callback URLs are read
            // from it.
            WindcaveErrorCallbackUrl = loyaltyAppModel.AppSettings.PaymentExpressTokenizationErrorCalbackUrl;
            WindcaveSuccessCallbackUrl = loyaltyAppModel.AppSettings.PaymentExpressTokenizationSuccessCalbackUrl;
            // Null collections become empty, so the default lookup below can enumerate without a
            // null check.
            CountryAssignments = loyaltyAppModel.CountryAssignments ?? [];
            SocialMediaSettings = loyaltyAppModel.SocialMediaSettings ?? [];
            RedemptionRate = loyaltyAppModel.RedemptionRate;
            NutritionalPreferenceSetting = loyaltyAppModel.NutritionalPreferenceSetting;
            DashboardForYouSection = loyaltyAppModel.DashboardForYouSection;
            DashboardCallOutSection = loyaltyAppModel.DashboardCalloutSection;
            DefaultDiscountDollarsSettings = loyaltyAppModel.DefaultDiscountDollarsSettings;
            // If several assignments are flagged IsDefault, the first one wins; the result is null
            // when none is flagged, including when the list is empty.
            DefaultCountryAssignment = CountryAssignments.FirstOrDefault(countryAssignment => countryAssignment.IsDefault);
        }
    }
}
