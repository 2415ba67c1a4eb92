/*
 * Builds request descriptions for the loyalty app API and runs them through the shared request
 * handler. Each RequestInfo method puts together a URL from BaseUrl, mostly under the loyaltyApp
 * segment, and wraps it in a GetRequestInfo or PostRequestInfo typed with the expected response,
 * without sending anything. The async methods pass those descriptions to
 * _requestHandler.ExecuteAsync and return its ServiceResult. App settings, supported countries and
 * social media settings have no endpoints of their own: each is read from the single loyalty app
 * response.
 */
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Services.Base;
using ApiService.Interfaces;
using ApiService.Common.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using ApiService.DTO.Auth;
using ApiService.DTO.OnlineOrder;
using Flurl;

namespace ApiService.Services
{

    public class LoyaltyAppService : TaskApiServiceBase, ILoyaltyAppService
    {
        /// <summary>
        /// Path segment shared by every request in this class except virtual brands, which sits
        /// under terminals instead.
        /// </summary>
        private const string LoyaltyApp = "loyaltyApp";
        /// <summary>
        /// Query parameter names reused by the introduction page, promotion and order type
        /// requests.
        /// </summary>
        private const string StatusParamName = "status";
        private const string LocationNo = "locationNo";


        public LoyaltyAppService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// With NullValueHandling.Remove, an explicit null status drops the status parameter.
        /// Leaving the argument out sends the WorkingCopy default instead, so fetching every status
        /// needs an explicit null. Null pageNo and pageSize are handed to SetPagingArgsQueryParam
        /// as they are.
        /// </summary>
        public GetRequestInfo<PaginatedList<LoyaltyAppIntroductionPageModel>> GetIntroductionPagesRequestInfo(
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.WorkingCopy,
            int? pageNo = null,
            int? pageSize = null)
        {
            return new GetRequestInfo<PaginatedList<LoyaltyAppIntroductionPageModel>>(
               BaseUrl
                    .AppendPathSegments(LoyaltyApp, "introductionPages")
                    .SetQueryParam(StatusParamName, status, NullValueHandling.Remove)
                    .SetPagingArgsQueryParam(pageNo, pageSize)
            );
        }

        /// <summary>
        /// Targets terminals/VirtualBrands directly under BaseUrl rather than the loyaltyApp
        /// segment.
        /// </summary>
        public GetRequestInfo<IEnumerable<LoyaltyAppVirtualBrandModel>> GetVirtualBrandsRequestInfo()
        {
            return new GetRequestInfo<IEnumerable<LoyaltyAppVirtualBrandModel>>(BaseUrl.AppendPathSegments("terminals", "VirtualBrands"));
        }

        /// <summary>
        /// Follows the same status and paging rules as the introduction pages. locationNo is
        /// likewise sent only when non-null, so the all-defaults call filters by status alone.
        /// </summary>
        public GetRequestInfo<PaginatedList<LoyaltyAppPromotionModel>> GetPromotionsRequestInfo(
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.WorkingCopy,
            int? pageNo = null,
            int? pageSize = null,
            int? locationNo = null)
        {
            return new GetRequestInfo<PaginatedList<LoyaltyAppPromotionModel>>(
                BaseUrl
                    .AppendPathSegments(LoyaltyApp, "promotions")
                    .SetQueryParam(StatusParamName, status, NullValueHandling.Remove)
                    .SetQueryParam(LocationNo, locationNo, NullValueHandling.Remove)
                    .SetPagingArgsQueryParam(pageNo, pageSize)
            );
        }

        /// <summary>
        /// locationNo is a plain int here, so Remove never drops it; a value of 0 is still sent as
        /// locationNo=0. This overload differs from the parameterless one below in its response
        /// type and in the casing of the orderTypes segment.
        /// </summary>
        public GetRequestInfo<IEnumerable<LoyaltyAppOrderType>> GetOrderTypesRequestInfo(int locationNo)
        {
            return new GetRequestInfo<IEnumerable<LoyaltyAppOrderType>>(
                BaseUrl
                    .AppendPathSegments(LoyaltyApp, "orderTypes")
                    .SetQueryParam(LocationNo, locationNo, NullValueHandling.Remove)
            );
        }

        /// <summary>
        /// Despite the Get prefix, this builds a POST to loyaltyApp/contactus that carries
        /// contactModel and expects a bool back.
        /// </summary>
        public PostRequestInfo<bool> GetAddContactFormEntryRequestInfo(ContactFormEntryModel contactModel)
        {
            return new PostRequestInfo<bool>(BaseUrl.AppendPathSegments(LoyaltyApp, "contactus"), contactModel);
        }

        public GetRequestInfo<IEnumerable<LoyaltyAppContactFormReasonModel>> GetLoyaltyAppReasonsRequestInfo()
        {
            return new GetRequestInfo<IEnumerable<LoyaltyAppContactFormReasonModel>>(BaseUrl.AppendPathSegments(LoyaltyApp, "reasons"));
        }

        public GetRequestInfo<IEnumerable<LoyaltyProgramAppAssignmentModel>> GetLoyaltyProgramsRequestInfo()
        {
            return new GetRequestInfo<IEnumerable<LoyaltyProgramAppAssignmentModel>>(BaseUrl.AppendPathSegments(LoyaltyApp, "loyaltyPrograms"));
        }

        /// <summary>
        /// includePaymentProviderSessionToken is always sent as false, because Remove drops only
        /// null values. The settings, countries and social media methods below all go through this
        /// request.
        /// </summary>
        public GetRequestInfo<LoyaltyAppModel> GetLoyaltyAppRequestInfo()
        {
            return new GetRequestInfo<LoyaltyAppModel>(
                BaseUrl
                    .AppendPathSegment(LoyaltyApp)
                    .SetQueryParam("includePaymentProviderSessionToken", false, NullValueHandling.Remove));
        }

        public GetRequestInfo<MemberSignUpPolicyModel> GetMemberSignUpPolicyRequestInfo()
        {
            return new GetRequestInfo<MemberSignUpPolicyModel>(
                BaseUrl.AppendPathSegments(LoyaltyApp, "memberSignUpPolicy"));
        }

        /// <summary>
        /// Parameterless overload that targets loyaltyApp/OrderTypes with no location filter and
        /// expects OrderType items rather than LoyaltyAppOrderType.
        /// </summary>
        public GetRequestInfo<IEnumerable<OrderType>> GetOrderTypesRequestInfo()
        {
            return new GetRequestInfo<IEnumerable<OrderType>>(
                BaseUrl.AppendPathSegments(LoyaltyApp, "OrderTypes"));
        }


        /*  REQUESTS */

        public async Task<ServiceResult<LoyaltyAppSettingsModel>> GetAppSettingsAsync(CancellationToken cancellationToken)
        {
            // Fetches the whole loyalty app model and keeps only AppSettings. This class holds no
            // copy between calls, so each of the three projecting methods issues its own request.
            var loyaltyApp = await GetLoyaltyAppAsync(cancellationToken);

            // If Response is null, the null-conditional yields a null value, while the response
            // code, message and exception are copied over unchanged. Callers should check those,
            // not only the value.
            return new ServiceResult<LoyaltyAppSettingsModel>(loyaltyApp.Response?.AppSettings, 
                loyaltyApp.ResponseCode, loyaltyApp.Message, loyaltyApp.Exception);
        }

        public async Task<ServiceResult<IEnumerable<LoyaltyAppCountryAssignmentModel>>> GetSupportedCountriesAsync(CancellationToken cancellationToken)
        {
            var loyaltyApp = await GetLoyaltyAppAsync(cancellationToken);

            // Same projection as GetAppSettingsAsync, picking CountryAssignments and the same
            // pass-through of code, message and exception.
            return new ServiceResult<IEnumerable<LoyaltyAppCountryAssignmentModel>>(loyaltyApp.Response?.CountryAssignments,
                loyaltyApp.ResponseCode, loyaltyApp.Message, loyaltyApp.Exception);
        } 
        
        public async Task<ServiceResult<IEnumerable<LoyaltyAppSocialMediaSettingsModel>>> GetSocialMediaSettingsAsync(CancellationToken cancellationToken)
        {
            var loyaltyApp = await GetLoyaltyAppAsync(cancellationToken);

            // Same projection again, picking SocialMediaSettings.
            return new ServiceResult<IEnumerable<LoyaltyAppSocialMediaSettingsModel>>(loyaltyApp.Response?.SocialMediaSettings,
                loyaltyApp.ResponseCode, loyaltyApp.Message, loyaltyApp.Exception);
        }

        /// <summary>
        /// Builds the request with GetIntroductionPagesRequestInfo under the same defaults, so a
        /// null status here also omits the parameter.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<LoyaltyAppIntroductionPageModel>>> GetIntroductionPagesAsync(CancellationToken cancellationToken,
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.WorkingCopy, int? pageNo = null, int? pageSize = null)
        {
            return await _requestHandler.ExecuteAsync(
                GetIntroductionPagesRequestInfo(status, pageNo, pageSize),
                cancellationToken
            );
        }

        public async Task<ServiceResult<IEnumerable<LoyaltyAppVirtualBrandModel>>> GetVirtualBrandsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(
                GetVirtualBrandsRequestInfo(),
                cancellationToken
            );
        }

        /// <summary>
        /// Forwards all four filters to GetPromotionsRequestInfo; a null in any of them omits the
        /// matching query parameter.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<LoyaltyAppPromotionModel>>> GetPromotionsAsync(CancellationToken cancellationToken,
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.WorkingCopy, int? pageNo = null, int? pageSize = null, int? locationNo = null)
        {
            return await _requestHandler.ExecuteAsync(
                GetPromotionsRequestInfo(status, pageNo, pageSize, locationNo),
                cancellationToken
            );
        }

        /// <summary>
        /// Overload with a location, told apart from GetOrderTypesAsync(CancellationToken) by its
        /// leading int parameter.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<LoyaltyAppOrderType>>> GetOrderTypesAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetOrderTypesRequestInfo(locationNo), cancellationToken);
        }

        /// <summary>
        /// Unlike the other requests, this one is executed without a cancellation token, so the
        /// caller has none to pass.
        /// </summary>
        public async Task<ServiceResult<bool>> AddContactFormEntryAsync(ContactFormEntryModel contactModel)
        {
            return await _requestHandler.ExecuteAsync(GetAddContactFormEntryRequestInfo(contactModel));
        }

        public async Task<ServiceResult<IEnumerable<LoyaltyAppContactFormReasonModel>>> GetLoyaltyAppReasonsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetLoyaltyAppReasonsRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<IEnumerable<LoyaltyProgramAppAssignmentModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetLoyaltyProgramsRequestInfo(), cancellationToken);
        }
        
        /// <summary>
        /// Single source for the settings, countries and social media methods above; its full
        /// result is also available directly.
        /// </summary>
        public async Task<ServiceResult<LoyaltyAppModel>> GetLoyaltyAppAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetLoyaltyAppRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<MemberSignUpPolicyModel>> GetMemberSignUpPolicyAsync(CancellationToken cancellationToken)
        {
            var result = await _requestHandler.ExecuteAsync(GetMemberSignUpPolicyRequestInfo(), cancellationToken);

            return result;
        }

        public async Task<ServiceResult<IEnumerable<OrderType>>> GetOrderTypesAsync(CancellationToken cancellationToken)
        {
            var result = await _requestHandler.ExecuteAsync(GetOrderTypesRequestInfo(), cancellationToken);

            return result;
        }
    }
}
