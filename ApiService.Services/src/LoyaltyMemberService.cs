/*
 * Builds and executes requests under the members path for free products, vouchers, member tiers,
 * free product availability and rewards. Every URL starts from the overridden BaseUrl, which
 * appends members to the base address; vouchers, for example, resolve to members/my/Vouchers. Each
 * RequestInfo method only describes the call. The matching async method hands it to
 * _requestHandler.ExecuteAsync with the caller's cancellation token and returns the ServiceResult
 * unchanged.
 */
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Services.Base;
using ApiService.Interfaces;
using ApiService.Common.DTO;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System;
using Flurl;

namespace ApiService.Services
{

    public class LoyaltyMemberService : TaskApiServiceBase, ILoyaltyMemberService
    {
        /// <summary>
        /// Path segments and one query parameter name, each reused by more than one request below.
        /// </summary>
        private const string Members = "members";
        private const string My = "my";
        private const string FreeProducts = "FreeProducts";
        private const string Rewards = "Rewards";
        private const string TimeOnDevice = "timeOnDevice";

        /// <summary>
        /// Evaluated on each access, so every request built in this class is prefixed with members.
        /// </summary>
        protected override Flurl.Url BaseUrl => base.BaseUrl.AppendPathSegment(Members);


        public LoyaltyMemberService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        public GetRequestInfo<PaginatedList<MemberFreeProductModel>> GetMemberFreeProductsRequestInfo()
        {
            return new GetRequestInfo<PaginatedList<MemberFreeProductModel>>(BaseUrl.AppendPathSegments(My, FreeProducts));
        }
        
        public GetRequestInfo<PaginatedList<MemberVoucherIssuedModel>> GetMemberVouchersRequestInfo()
        {
            return new GetRequestInfo<PaginatedList<MemberVoucherIssuedModel>>(BaseUrl.AppendPathSegments(My, "Vouchers"));
        }
        
        public GetRequestInfo<MemberTierModel> GetMemberTierByIdRequestInfo(int memberTierId)
        {
            // memberTierId becomes a path segment; for example, 7 gives members/memberTiers/7.
            return new GetRequestInfo<MemberTierModel>(BaseUrl.AppendPathSegments("memberTiers", memberTierId));
        }

        public GetRequestInfo<IEnumerable<MemberFreeProductBaseAvailabilityModel>> GetFreeProductAvailabilityRequestInfo(int locationNo, IEnumerable<long> freeProductIds)
        {
            // The ids are sorted first, so the same set in any order yields the same URL. Flurl
            // writes an enumerable as one entry per id, so ids {3, 1} at location 12 give
            // members/FreeProducts/BaseAvailabilityCheck/12?freeProductIds=1&freeProductIds=3. A
            // null list becomes an empty sequence instead of throwing from OrderBy.
            return new GetRequestInfo<IEnumerable<MemberFreeProductBaseAvailabilityModel>>(BaseUrl.AppendPathSegments(FreeProducts, "BaseAvailabilityCheck", locationNo)
                .SetQueryParam("freeProductIds", freeProductIds?.OrderBy(freeProductId => freeProductId) ?? Enumerable.Empty<long>(), NullValueHandling.Remove));
        }
        
        /// <summary>
        /// Both flags are non-nullable bools, so Remove never applies and both parameters are
        /// always sent, including includeAlreadyRedeemed=false. The separate active, redeemed and
        /// expired requests below return the same response type.
        /// </summary>
        [Obsolete("Please, use new rewards getting methods")]
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRewardsRequestInfo(bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false)
        {
            return new GetRequestInfo<GetMemberRewardsResponseModel>(BaseUrl.AppendPathSegments(My, Rewards)
                .SetQueryParam("includeAlreadyRedeemed", includeAlreadyRedeemed, NullValueHandling.Remove)
                .SetQueryParam("includeMissedOpportunities", includeMissedOpportunities, NullValueHandling.Remove));
        }
        
        /// <summary>
        /// timeOnDevice is a non-nullable DateTime, so Remove never drops it. This class sends the
        /// value as passed, with no conversion.
        /// </summary>
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberActiveRewardsRequestInfo(DateTime timeOnDevice)
        {
            return new GetRequestInfo<GetMemberRewardsResponseModel>(BaseUrl.AppendPathSegments(My, Rewards, "Active")
                .SetQueryParam(TimeOnDevice, timeOnDevice, NullValueHandling.Remove)); 
        }

        /// <summary>
        /// Unlike the active and expired lists, the redeemed list takes no device time.
        /// </summary>
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRedeemedRewardsRequestInfo()
        {
            return new GetRequestInfo<GetMemberRewardsResponseModel>(BaseUrl.AppendPathSegments(My, Rewards, "redeemed"));
        }

        /// <summary>
        /// Handles timeOnDevice the same way as the active rewards request, under Rewards/expired.
        /// </summary>
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberExpiredRewardsRequestInfo(DateTime timeOnDevice)
        {
            return new GetRequestInfo<GetMemberRewardsResponseModel>(BaseUrl.AppendPathSegments(My, Rewards, "expired")
                .SetQueryParam(TimeOnDevice, timeOnDevice, NullValueHandling.Remove));
        }

        /*  REQUESTS */

        public async Task<ServiceResult<PaginatedList<MemberFreeProductModel>>> GetMemberFreeProductsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberFreeProductsRequestInfo(), cancellationToken);
        }
        
        public async Task<ServiceResult<PaginatedList<MemberVoucherIssuedModel>>> GetMemberVouchersAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberVouchersRequestInfo(), cancellationToken);
        }
        
        public async Task<ServiceResult<MemberTierModel>> GetMemberTierByIdAsync(int memberTierId, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberTierByIdRequestInfo(memberTierId), cancellationToken);
        }

        /// <summary>
        /// freeProductIds may be null; the request builder turns it into an empty sequence.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<MemberFreeProductBaseAvailabilityModel>>> GetFreeProductAvailabilityAsync(int locationNo, IEnumerable<long> freeProductIds, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetFreeProductAvailabilityRequestInfo(locationNo, freeProductIds), cancellationToken);
        }
        
        /// <summary>
        /// Marked obsolete like its request builder; both flags are forwarded unchanged.
        /// </summary>
        [Obsolete("Please, use new rewards getting methods")]
        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRewardsAsync(CancellationToken cancellationToken, bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false)
        {
            return await _requestHandler.ExecuteAsync(GetMemberRewardsRequestInfo(includeAlreadyRedeemed, includeMissedOpportunities), cancellationToken);
        }
        
        /// <summary>
        /// The caller supplies the device time, which is passed on unchanged into the timeOnDevice
        /// query parameter.
        /// </summary>
        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberActiveRewardsAsync(CancellationToken cancellationToken, DateTime timeOnDevice)
        {
            return await _requestHandler.ExecuteAsync(GetMemberActiveRewardsRequestInfo(timeOnDevice), cancellationToken);
        }

        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRedeemedRewardsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberRedeemedRewardsRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberExpiredRewardsAsync(CancellationToken cancellationToken, DateTime timeOnDevice)
        {
            return await _requestHandler.ExecuteAsync(GetMemberExpiredRewardsRequestInfo(timeOnDevice), cancellationToken);
        }
    }
}
