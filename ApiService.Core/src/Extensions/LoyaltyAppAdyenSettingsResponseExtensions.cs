/*
 * Adyen settings count as the test environment only when Environment is exactly the lowercase
 * string "test"; the comparison is case-sensitive.
 */
using ApiService.DTO.LoyaltyApp;

namespace ApiService.Core.Extensions
{
    public static class LoyaltyAppAdyenSettingsResponseExtensions
    {
        public static bool IsTestEnvironment(this LoyaltyAppAdyenSettingsResponse appAdyenSettings)
            => appAdyenSettings.Environment == "test";
    }
}
