using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.OnlineMenu;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Online menu service.
    /// </summary>
    public interface IOnlineMenuService
    {
        /// <summary>
        /// Gets the online menu request info.
        /// </summary>
        /// <returns>The online menu request info.</returns>
        /// <param name="locationNo">Location no.</param>
        /// <param name="menuDate">Date and time.</param>
        /// <param name="includePrices">If set to <c>true</c> include prices.</param>
        /// <param name="useMemberPricing">If set to <c>true</c> use member pricing.</param>
        /// <param name="orderTypeId">Order type id.</param>
        GetRequestInfo<OnlineMenuResponseModel> GetOnlineMenuRequestInfo(int? locationNo, DateTime? menuDate, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);
        /// <summary>
        /// Gets the online menus request info.
        /// </summary>
        /// <returns>The online menus request info.</returns>
        /// <param name="locationNo">Location no.</param>
        /// <param name="menuDate">Date and time.</param>
        /// <param name="includePrices">If set to <c>true</c> include prices.</param>
        /// <param name="useMemberPricing">If set to <c>true</c> use member pricing.</param>
        /// <param name="orderTypeId">Order type id.</param>
        GetRequestInfo<IEnumerable<OnlineMenuResponseModel>> GetOnlineMenusRequestInfo(int? locationNo, DateTime? menuDate, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);

        /// <summary>
        /// Gets the online menu asynchronous.
        /// </summary>
        /// <returns>The online menu asynchronous.</returns>
        /// <param name="locationNo">Location no.</param>
        /// <param name="menuDate">Date and time.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="includePrices">If set to <c>true</c> include prices.</param>
        /// <param name="useMemberPricing">If set to <c>true</c> use member pricing.</param>
        /// <param name="orderTypeId">Order type id.</param>
        Task<ServiceResult<OnlineMenuResponseModel>> GetOnlineMenuAsync(int? locationNo, DateTime? menuDate, CancellationToken cancellationToken, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);
        /// <summary>
        /// Gets the online menus asynchronous.
        /// </summary>
        /// <returns>The online menus asynchronous.</returns>
        /// <param name="locationNo">Location no.</param>
        /// <param name="menuDate">Date and time.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="includePrices">If set to <c>true</c> include prices.</param>
        /// <param name="useMemberPricing">If set to <c>true</c> use member pricing.</param>
        /// <param name="orderTypeId">Order type id.</param>
        Task<ServiceResult<IEnumerable<OnlineMenuResponseModel>>> GetOnlineMenusAsync(int? locationNo, DateTime? menuDate, CancellationToken cancellationToken, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);
    }
}
