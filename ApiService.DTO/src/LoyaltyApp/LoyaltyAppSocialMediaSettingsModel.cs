using ApiService.DTO.Enums;

namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Social Media settings details
    /// </summary>
    public class LoyaltyAppSocialMediaSettingsModel
    {
        /// <summary>
        /// <see cref="LoyaltyAppSocialMediaSetting.Id"/>
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// <see cref="LoyaltyAppSocialMediaSetting.AppKey"/>
        /// Defines a key which is to be used for specific social media type
        /// </summary>
	 	public string AppKey { get; set; }

        /// <summary>
        /// <see cref="LoyaltyAppSocialMediaSetting.Name"/>
        /// In UI this type should show this name so end user can identify its usage (Description/Title to columns)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// <see cref="LoyaltyAppSocialMediaSetting.SocialMediaType"/>
        /// Usually used with <code>AppKey</code> to identify how key can be used (see Description of those props)
        /// </summary>
        public SocialMediaType SocialMediaType { get; set; }
    }
}
