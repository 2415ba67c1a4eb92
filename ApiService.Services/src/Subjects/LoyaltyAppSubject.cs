/*
 * Keeps one cached LoyaltyAppModel through SingleCachedSubject. It converts the model to
 * CacheableLoyaltyAppModel for storage and copies it back into a model when the cached value is
 * read.
 */
using ApiService.DTO.LoyaltyApp;
using ApiService.Services.Cache;
using StrongInject;
using System.Reactive.Subjects;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace ApiService.Services.Subjects
{
    /// <summary>
    /// This class could also be defined in NORRATEC, but since this is not critical functionality, it should work just fine like that.
    /// </summary>
    public class LoyaltyAppSubject : SingleCachedSubject<LoyaltyAppModel, CacheableLoyaltyAppModel>
    {
        /// <summary>
        /// The initial model passed to the base is default, so unlike ApiInfoSubject no filled-in
        /// starting value is supplied.
        /// </summary>
        public LoyaltyAppSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.None, default)
        {
        }

        protected override CacheableLoyaltyAppModel ConvertModelToCachedData(LoyaltyAppModel data)
        {
            // The constructor of CacheableLoyaltyAppModel does the conversion to the cached form,
            // while the reverse direction below copies the properties one by one.
            return new CacheableLoyaltyAppModel(data);
        }

        protected override LoyaltyAppModel ConvertCachedDataToModel(CacheableLoyaltyAppModel cachedData)
        {
            // Builds a new model and assigns each listed property directly from the cached object.
            // A property added to both types must also be added here, or it comes back with its
            // default value after a cache read.
            return new LoyaltyAppModel
            {
                Id = cachedData.Id,
                AppName = cachedData.AppName,
                LastChangedDate = cachedData.LastChangedDate,
                AppType = cachedData.AppType,
                AppSettings = cachedData.AppSettings,
                SocialMediaSettings = cachedData.SocialMediaSettings,
                CountryAssignments = cachedData.CountryAssignments,
                TagSettings = cachedData.TagSettings,
                RedemptionRate = cachedData.RedemptionRate,
                MinimumiOSVersion = cachedData.MinimumiOSVersion,
                MinimumDroidVersion = cachedData.MinimumDroidVersion,
                DashboardForYouSection = cachedData.DashboardForYouSection,
                NutritionalPreferenceSetting = cachedData.NutritionalPreferenceSetting,
                DashboardCalloutSection = cachedData.DashboardCalloutSection,
                DefaultDiscountDollarsSettings = cachedData.DefaultDiscountDollarsSettings,                
            };
        }
    }
}
