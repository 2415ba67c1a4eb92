/*
 * Mirrors the combo service for single favourite items under "favouriteOrders/items". Each async
 * call hands the request built by its public RequestInfo method to the shared request handler.
 * Those builders can also be called alone to get the request without sending it. Saving uses POST
 * with the model as the body, listing uses GET, and removal uses DELETE.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static ApiService.Core.Extensions.FlurlExtensions;

namespace ApiService.Services
{
    public class FavouriteItemService : TaskApiServiceBase, IFavouriteItemService
    {
        private const string FavouriteOrders = "favouriteOrders";
        private const string Items = "items";

        /// <summary>
        /// This path is appended to the inherited base URL and shared by all three item requests.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(FavouriteOrders, Items);

        public FavouriteItemService(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
            : base(requestHandler, appAuthModel)
        {

        }

        public async Task<ServiceResult<MemberFavouriteItemModel>> SetFavouriteItemAsync(MemberFavouriteItemModel model)
            => await _requestHandler.ExecuteAsync(GetSetFavouriteItemRequestInfo(model));

        /// <summary>
        /// The cancellation token is passed on to the handler only for this read. Both filters are
        /// optional.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<MemberFavouriteItemModel>>> GetFavoriteItemsAsync(CancellationToken cancellationToken,
            IEnumerable<long> favouriteItemsPlu = null,
            int? locationNo = null) => await _requestHandler.ExecuteAsync(GetFavoriteItemsRequestInfo(favouriteItemsPlu, locationNo), cancellationToken);

        public async Task<ServiceResult<bool>> DeleteFavouriteItemAsync(long favouriteItemId) => await _requestHandler.ExecuteAsync(GetDeleteFavouriteItemRequestInfo(favouriteItemId));

        public PostRequestInfo<MemberFavouriteItemModel> GetSetFavouriteItemRequestInfo(MemberFavouriteItemModel model)
            => new PostRequestInfo<MemberFavouriteItemModel>(BaseUrl, model);

        /// <summary>
        /// The keys are taken from the parameter names, so the server sees favouriteItemsPlu and
        /// locationNo exactly as spelled here.
        /// </summary>
        public GetRequestInfo<IEnumerable<MemberFavouriteItemModel>> GetFavoriteItemsRequestInfo(
            IEnumerable<long> favouriteItemsPlu = null,
            int? locationNo = null) => new GetRequestInfo<IEnumerable<MemberFavouriteItemModel>>(BaseUrl
                .SetCollectionQueryParam(nameof(favouriteItemsPlu), favouriteItemsPlu)
                .SetQueryParam(nameof(locationNo), locationNo));

        /// <summary>
        /// The item id goes into the query string. For example, 15 yields
        /// favouriteOrders/items?favouriteItemId=15.
        /// </summary>
        public DeleteRequestInfo<bool> GetDeleteFavouriteItemRequestInfo(long favouriteItemId) => new DeleteRequestInfo<bool>(BaseUrl
            .SetQueryParam(nameof(favouriteItemId), favouriteItemId));
    }
}
