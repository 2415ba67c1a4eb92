using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Loyalty member service.
    /// </summary>
    public interface ILoyaltyMemberService
    {
        /// <summary>
        /// Gets the member free products request info.
        /// </summary>
        /// <returns>The member free products request info.</returns>
        GetRequestInfo<PaginatedList<MemberFreeProductModel>> GetMemberFreeProductsRequestInfo();

        /// <summary>
        /// Gets the member free products asynchronous.
        /// </summary>
        /// <returns>The member free products asynchronous.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<PaginatedList<MemberFreeProductModel>>> GetMemberFreeProductsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the member vouchers request info.
        /// </summary>
        /// <returns>The member vouchers request info.</returns>
        GetRequestInfo<PaginatedList<MemberVoucherIssuedModel>> GetMemberVouchersRequestInfo();

        /// <summary>
        /// Gets the member vouchers asynchronous.
        /// </summary>
        /// <returns>The member vouchers asynchronous.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<PaginatedList<MemberVoucherIssuedModel>>> GetMemberVouchersAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Get member tier by id request info.
        /// </summary>
        /// <returns>get request info.</returns>
        /// <param name="memberTierId">Tier id.</param>
        GetRequestInfo<MemberTierModel> GetMemberTierByIdRequestInfo(int memberTierId);
        /// <summary>
        /// Get member tier by id asynchronous.
        /// </summary>
        /// <returns>Service result.</returns>
        /// <param name="memberTierId">Tier id.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberTierModel>> GetMemberTierByIdAsync(int memberTierId, CancellationToken cancellationToken);
        /// <summary>
        /// Gets the free product availability request info.
        /// </summary>
        /// <returns>The free product availability request info.</returns>
        /// <param name="locationNo">Location no.</param>
        /// <param name="freeProductIds">Free product identifiers.</param>
        GetRequestInfo<IEnumerable<MemberFreeProductBaseAvailabilityModel>> GetFreeProductAvailabilityRequestInfo(int locationNo, IEnumerable<long> freeProductIds);
        /// <summary>
        /// Gets the free product availability asynchronous.
        /// </summary>
        /// <returns>The free product availability asynchronous.</returns>
        /// <param name="locationNo">Location no.</param>
        /// <param name="freeProductIds">Free product identifiers.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<IEnumerable<MemberFreeProductBaseAvailabilityModel>>> GetFreeProductAvailabilityAsync(int locationNo, IEnumerable<long> freeProductIds, CancellationToken cancellationToken);
        /// <summary>
        /// Gets the member rewards request info.
        /// </summary>
        /// <returns>The member rewards request info.</returns>
        /// <param name="includeAlreadyRedeemed">If set to <c>true</c> include already redeemed.</param>
        /// <param name="includeMissedOpportunities">If set to <c>true</c> include missed opportunities.</param>
        [Obsolete("Please, use new rewards getting methods")]
        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRewardsRequestInfo(bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false);
        /// <summary>
        /// Gets the member rewards async.
        /// </summary>
        /// <returns>The member rewards async.</returns>
        /// <param name="includeAlreadyRedeemed">If set to <c>true</c> include already redeemed.</param>
        /// <param name="includeMissedOpportunities">If set to <c>true</c> include missed opportunities.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        [Obsolete("Please, use new rewards getting methods")]
        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRewardsAsync(CancellationToken cancellationToken, bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false);
        /// <summary>
        /// Gets the member active rewards request info.
        /// </summary>
        /// <returns>The member active rewards request info.</returns>
        /// <param name="timeOnDevice">Time on device.</param>
        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberActiveRewardsRequestInfo(DateTime timeOnDevice);
        /// <summary>
        /// Gets the member active rewards async.
        /// </summary>
        /// <returns>The member active rewards async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="timeOnDevice">Time on device.</param>
        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberActiveRewardsAsync(CancellationToken cancellationToken, DateTime timeOnDevice);
        /// <summary>
        /// Gets the member redeemed rewards request info.
        /// </summary>
        /// <returns>The member redeemed rewards request info.</returns>
        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRedeemedRewardsRequestInfo();
        /// <summary>
        /// Gets the member redeemed rewards async.
        /// </summary>
        /// <returns>The member redeemed rewards async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRedeemedRewardsAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Gets the member expired rewards request info.
        /// </summary>
        /// <returns>The member expired rewards request info.</returns>
        /// <param name="timeOnDevice">Time on device.</param>
        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberExpiredRewardsRequestInfo(DateTime timeOnDevice);
        /// <summary>
        /// Gets the member expired rewards async.
        /// </summary>
        /// <returns>The member expired rewards async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="timeOnDevice">Time on device.</param>
        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberExpiredRewardsAsync(CancellationToken cancellationToken, DateTime timeOnDevice);
    }
}
