/*
 * Builds and sends the requests that list, set and remove a member's favourite online orders, all
 * under the favouriteOrders/orders path. The list can be narrowed by an optional location, while
 * setting and removing address one order by id on the same URL, told apart only by POST versus
 * DELETE. Each async method awaits the request handler on the descriptor from its matching
 * builder, and only the list accepts a cancellation token.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteOrders;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class FavoriteOrdersService : TaskApiServiceBase, IFavoriteOrdersService
    {
        private const string FavouriteOrders = "favouriteOrders";
        private const string Orders = "orders";
        private const string OnlineOrder = "onlineOrder";

        /// <summary>
        /// Two segments are added, so every route here starts from base/favouriteOrders/orders.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(
            FavouriteOrders,
            Orders);

        public FavoriteOrdersService(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
            : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// nameof makes the query key the parameter's own name, locationNo; a value of 5 gives
        /// base/favouriteOrders/orders?locationNo=5. Unlike the card service, a null is passed
        /// straight to Flurl instead of being skipped.
        /// </summary>
        public GetRequestInfo<IEnumerable<MemberFavouriteOrderModel>> GetFavoriteOrdersRequestInfo(int? locationNo = null)
        {
            return new GetRequestInfo<IEnumerable<MemberFavouriteOrderModel>>(
                BaseUrl
                    .SetQueryParam(nameof(locationNo), locationNo));
        }

        /// <summary>
        /// Marks an order as a favourite with a body-less POST to
        /// base/favouriteOrders/orders/onlineOrder/{id}, reading back the stored favourite.
        /// </summary>
        public PostRequestInfo<MemberFavouriteOrderModel> GetSetFavouriteOnlineOrderRequestInfo(long onlineOrderId)
        {
            return new PostRequestInfo<MemberFavouriteOrderModel>(
                BaseUrl
                    .AppendPathSegments(
                        OnlineOrder,
                        onlineOrderId));
        }

        /// <summary>
        /// Same URL as the set builder above, but with DELETE; the reply is read as a bool.
        /// </summary>
        public DeleteRequestInfo<bool> GetDeleteFavouriteOnlineOrderRequestInfo(long onlineOrderId)
        {
            return new DeleteRequestInfo<bool>(
                BaseUrl
                    .AppendPathSegments(
                        OnlineOrder,
                        onlineOrderId));
        }

        /// <summary>
        /// The cancellation token comes first so that locationNo can stay an optional trailing
        /// parameter defaulting to null.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<MemberFavouriteOrderModel>>> GetFavoriteOrdersAsync(CancellationToken cancellationToken, int? locationNo = null)
        {
            return await _requestHandler.ExecuteAsync(GetFavoriteOrdersRequestInfo(locationNo), cancellationToken);
        }

        public async Task<ServiceResult<MemberFavouriteOrderModel>> SetFavouriteOnlineOrderAsync(long onlineOrderId)
        {
            return await _requestHandler.ExecuteAsync(GetSetFavouriteOnlineOrderRequestInfo(onlineOrderId));
        }

        public async Task<ServiceResult<bool>> DeleteFavouriteOnlineOrderAsync(long onlineOrderId)
        {
            return await _requestHandler.ExecuteAsync(GetDeleteFavouriteOnlineOrderRequestInfo(onlineOrderId));
        }
    }
}
