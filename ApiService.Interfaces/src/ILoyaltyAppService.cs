/*
 * Declares loyalty app content and settings operations, mostly as request-info and async pairs in
 * which the async side wraps the same payload type in ServiceResult. Content lists such as
 * introduction pages and promotions default their status filter to Active and accept optional
 * paging. Supported countries, app settings and social media settings exist only in async form.
 */
using ApiService.Core.DTO;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.OnlineOrder;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Models;
using ApiService.DTO.Args;
using ApiService.Common.DTO;

namespace ApiService.Interfaces
{
    public interface ILoyaltyAppService
    {
        /// <summary>
        /// Status defaults to Active, so content in other states is left out unless the caller
        /// passes another status or null. Page number and size are optional.
        /// </summary>
        GetRequestInfo<PaginatedList<LoyaltyAppIntroductionPageModel>> GetIntroductionPagesRequestInfo(
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Active,
            int? pageNo = null,
            int? pageSize = null);

        GetRequestInfo<IEnumerable<LoyaltyAppVirtualBrandModel>> GetVirtualBrandsRequestInfo();

        /// <summary>
        /// Follows the same status and paging rules as introduction pages, with an added optional
        /// int locationNo filter.
        /// </summary>
        GetRequestInfo<PaginatedList<LoyaltyAppPromotionModel>> GetPromotionsRequestInfo(
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Active,
            int? pageNo = null,
            int? pageSize = null,
            int? locationNo = null);

        /// <summary>
        /// Overloaded: with a locationNo it is typed with LoyaltyAppOrderType items, while the
        /// parameterless overload is typed with OrderType from the DTO.OnlineOrder namespace.
        /// </summary>
        GetRequestInfo<IEnumerable<LoyaltyAppOrderType>> GetOrderTypesRequestInfo(int locationNo);

        /// <summary>
        /// The only request-info method here typed as PostRequestInfo; its bool payload matches
        /// AddContactFormEntryAsync.
        /// </summary>
        PostRequestInfo<bool> GetAddContactFormEntryRequestInfo(ContactFormEntryModel contactModel);

        GetRequestInfo<IEnumerable<LoyaltyAppContactFormReasonModel>> GetLoyaltyAppReasonsRequestInfo();

        GetRequestInfo<IEnumerable<LoyaltyProgramAppAssignmentModel>> GetLoyaltyProgramsRequestInfo();

        GetRequestInfo<LoyaltyAppModel> GetLoyaltyAppRequestInfo();

        GetRequestInfo<MemberSignUpPolicyModel> GetMemberSignUpPolicyRequestInfo();

        GetRequestInfo<IEnumerable<DTO.OnlineOrder.OrderType>> GetOrderTypesRequestInfo();

        Task<ServiceResult<IEnumerable<LoyaltyAppCountryAssignmentModel>>> GetSupportedCountriesAsync(
            CancellationToken cancellationToken);

        /// <summary>
        /// The cancellation token comes first so that the status and paging defaults can trail it.
        /// </summary>
        Task<ServiceResult<PaginatedList<LoyaltyAppIntroductionPageModel>>> GetIntroductionPagesAsync(
            CancellationToken cancellationToken,
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Active,
            int? pageNo = null,
            int? pageSize = null);

        Task<ServiceResult<IEnumerable<LoyaltyAppVirtualBrandModel>>> GetVirtualBrandsAsync(
            CancellationToken cancellationToken);

        Task<ServiceResult<LoyaltyAppSettingsModel>> GetAppSettingsAsync(
            CancellationToken cancellationToken);

        /// <summary>
        /// locationNo is optional and comes last, so a caller filtering by location must either
        /// pass it by name or supply the earlier arguments.
        /// </summary>
        Task<ServiceResult<PaginatedList<LoyaltyAppPromotionModel>>> GetPromotionsAsync(
            CancellationToken cancellationToken,
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Active,
            int? pageNo = null,
            int? pageSize = null,
            int? locationNo = null);

        Task<ServiceResult<IEnumerable<LoyaltyAppSocialMediaSettingsModel>>> GetSocialMediaSettingsAsync(
            CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<LoyaltyAppOrderType>>> GetOrderTypesAsync(
            int locationNo,
            CancellationToken cancellationToken);

        /// <summary>
        /// The only async member in this interface without a CancellationToken parameter.
        /// </summary>
        Task<ServiceResult<bool>> AddContactFormEntryAsync(
            ContactFormEntryModel contactModel);

        Task<ServiceResult<IEnumerable<LoyaltyAppContactFormReasonModel>>> GetLoyaltyAppReasonsAsync(
            CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<LoyaltyProgramAppAssignmentModel>>> GetLoyaltyProgramsAsync(
            CancellationToken cancellationToken);

        /// <summary>
        /// Resolves to the same LoyaltyAppModel type that ILoyaltyAppAssignment exposes, but
        /// wrapped in ServiceResult and without a forceRefresh flag.
        /// </summary>
        Task<ServiceResult<LoyaltyAppModel>> GetLoyaltyAppAsync(
            CancellationToken cancellationToken);

        Task<ServiceResult<MemberSignUpPolicyModel>> GetMemberSignUpPolicyAsync(
            CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<DTO.OnlineOrder.OrderType>>> GetOrderTypesAsync(
            CancellationToken cancellationToken);
    }
}
