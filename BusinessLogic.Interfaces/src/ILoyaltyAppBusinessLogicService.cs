using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.LoyaltyApp;
using BusinessLogic.Shared.LoyaltyAppBusinessLogic.Models;

using LocalStorageService.DTO.LoyaltyApp;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Loyalty-app settings and content; generic methods let callers ask for subtypes of the cached
  /// or API models.
  /// </summary>
  public interface ILoyaltyAppBusinessLogicService
  {
    /// <summary>
    /// Get loyalty App Intro Pages
    /// </summary>
    /// <param name="backgroundImageWidth">(Optional) Background Image Width</param>
    /// <param name="backgroundImageHeight">(Optional) Background Image Height</param>
    Task<ServiceResult<IEnumerable<IntroductionPageBusinessModel>>>
      GetIntroductionPagesAsync(
      CancellationToken cancellationToken,
      int? backgroundImageWidth = null,
      int? backgroundImageHeight = null);

    /// <summary>
    /// Update a promotion
    /// </summary>
    /// <param name="reward">Promotion to update</param>
    void UpdatePromotion<T>(T reward) where T : CacheableLocalLoyaltyAppPromotionModel;

    /// <summary>
    ///  Get Loyalty App Social Media Settings
    /// </summary>
    Task<ServiceResult<IEnumerable<T>>> GetSocialMediaSettingsAsync<T>(CancellationToken cancellationToken)
      where T : LoyaltyAppSocialMediaSettingsModel;

    /// <summary>
    /// Get Fulfilment Types
    /// </summary>
    /// <param name="locationNo">Location Number to get the specific location's order types</param>
    Task<ServiceResult<IEnumerable<T>>> GetOrderTypesAsync<T>(int locationNo, CancellationToken cancellationToken)
      where T : LoyaltyAppOrderType;

    /// <summary>
    /// Add Contact Form Entry
    /// </summary>
    Task<ServiceResult<bool>> AddContactFormEntryAsync(ContactFormEntryModel contactModel);

    /// <summary>
    /// Get Loyalty App Reasons
    /// </summary>
    /// <param name="forceUpdate">Bypass cache</param>
    Task<ServiceResult<IEnumerable<T>>> GetLoyaltyAppReasonsAsync<T>(CancellationToken cancellationToken,
      bool forceUpdate = false)
      where T : CacheableLocalLoyaltyAppContactFormReasonModel;


    /// <summary>
    /// Get Loyalty Programs
    /// </summary>
    Task<ServiceResult<IEnumerable<T>>> GetLoyaltyProgramsAsync<T>(CancellationToken cancellationToken)
      where T : LoyaltyProgramAppAssignmentModel;
  }
}
