/*
 * Fetches online menus through the OnlineMenu endpoint, either one menu chosen by query parameters
 * or all menus for a location addressed by path. Each Get...RequestInfo method composes the URL
 * and query. The matching async method hands it to the inherited request handler with a
 * cancellation token. Both builders share the same optional filters: menu date, price inclusion,
 * member pricing and order type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.OnlineMenu;
using ApiService.Interfaces;
using Flurl;
using ApiService.Services.Base;

namespace ApiService.Services
{
    public class OnlineMenuService : TaskApiServiceBase, IOnlineMenuService
    {
        private const string OnlineMenu = "OnlineMenu";
        /// <summary>
        /// The parameter-name constants keep the single-menu and menu-list queries using the same
        /// names.
        /// </summary>
        private const string MenuDateParam = "menuDate";
        private const string IncludePricesParam = "includePrices";
        private const string UseMemberPricingParam = "useMemberPricing";
        private const string OrderTypeIdParam = "orderTypeId";

        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(OnlineMenu);

        public OnlineMenuService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// A null locationNo, menuDate or orderTypeId is omitted from the query because of
        /// NullValueHandling.Ignore. includePrices and useMemberPricing are plain bools, so they
        /// are always sent. For example, location 12 with no date or order type yields
        /// OnlineMenu?locationNo=12&amp;includePrices=…&amp;useMemberPricing=….
        /// </summary>
        public GetRequestInfo<OnlineMenuResponseModel> GetOnlineMenuRequestInfo(int? locationNo, DateTime? menuDate,
            bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = default)
        {
            // The date is first turned into a string by ToUrlParameter(true). A null date stays
            // null and is skipped. The false argument tells Flurl the string is not yet encoded,
            // so Flurl encodes it.
            return new GetRequestInfo<OnlineMenuResponseModel>(BaseUrl
                .SetQueryParam("locationNo", locationNo, NullValueHandling.Ignore)
                .SetQueryParam(MenuDateParam, menuDate?.ToUrlParameter(true), false, NullValueHandling.Ignore)
                .SetQueryParam(IncludePricesParam, includePrices, NullValueHandling.Ignore)
                .SetQueryParam(UseMemberPricingParam, useMemberPricing, NullValueHandling.Ignore)
                .SetQueryParam(OrderTypeIdParam, orderTypeId, NullValueHandling.Ignore));
        }

        /// <summary>
        /// Unlike the single-menu builder, the location goes into the path as
        /// OnlineMenu/locations/{locationNo} rather than the query, and the response is a
        /// collection of menus.
        /// </summary>
        public GetRequestInfo<IEnumerable<OnlineMenuResponseModel>> GetOnlineMenusRequestInfo(int? locationNo,
            DateTime? menuDate, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = default)
        {
            return new GetRequestInfo<IEnumerable<OnlineMenuResponseModel>>(BaseUrl
                .AppendPathSegments("locations", locationNo)
                .SetQueryParam(MenuDateParam, menuDate?.ToUrlParameter(true), false, NullValueHandling.Ignore)
                .SetQueryParam(IncludePricesParam, includePrices, NullValueHandling.Ignore)
                .SetQueryParam(UseMemberPricingParam, useMemberPricing, NullValueHandling.Ignore)
                .SetQueryParam(OrderTypeIdParam, orderTypeId, NullValueHandling.Ignore));
        }

        /// <summary>
        /// The cancellation token comes before the optional flags so that those flags can keep
        /// their defaults. The arguments are forwarded to the builder in the same order.
        /// </summary>
        public async Task<ServiceResult<OnlineMenuResponseModel>> GetOnlineMenuAsync(int? locationNo, DateTime? menuDate,
            CancellationToken cancellationToken, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = default)
        {
            return await _requestHandler.ExecuteAsync(GetOnlineMenuRequestInfo(locationNo, menuDate, includePrices,
                useMemberPricing, orderTypeId), cancellationToken);
        }

        /// <summary>
        /// This mirrors GetOnlineMenuAsync but targets the per-location list endpoint.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<OnlineMenuResponseModel>>> GetOnlineMenusAsync(int? locationNo,
            DateTime? menuDate, CancellationToken cancellationToken, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = default) 
        {
            return await _requestHandler.ExecuteAsync(GetOnlineMenusRequestInfo(locationNo, menuDate, includePrices,
                useMemberPricing, orderTypeId), cancellationToken);
        }
    }
}
