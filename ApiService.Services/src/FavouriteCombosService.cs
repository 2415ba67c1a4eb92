/*
 * Manages a member's favourite combos under the base URL extended by "favouriteOrders/combos".
 * Each async method builds a request description with its matching RequestInfo method and passes
 * it to the shared request handler, returning the handler's ServiceResult. Saving sends a POST
 * with the model as the body, reading sends a GET with optional filters in the query string, and
 * removing sends a DELETE keyed by a query parameter.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System.Threading;
using System.Threading.Tasks;
using static ApiService.Core.Extensions.FlurlExtensions;

namespace ApiService.Services
{
    public class FavouriteCombosService : TaskApiServiceBase, IFavouriteCombosService
    {
        private const string FavouriteOrders = "favouriteOrders";
        private const string Combos = "combos";

        /// <summary>
        /// All requests in this class start from this path, so the combo endpoints differ only by
        /// HTTP method and query string.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(FavouriteOrders, Combos);

        public FavouriteCombosService(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
            : base(requestHandler, appAuthModel)
        {

        }

        public async Task<ServiceResult<MemberFavouriteComboModel>> SetFavouriteComboAsync(MemberFavouriteComboModel model)
            => await _requestHandler.ExecuteAsync(GetSetFavouriteComboRequestInfo(model));

        /// <summary>
        /// Only this read takes a cancellation token; the set and delete calls run without one.
        /// </summary>
        public async Task<ServiceResult<System.Collections.Generic.IEnumerable<MemberFavouriteComboModel>>> GetFavoriteCombosAsync(
            CancellationToken cancellationToken,
            System.Collections.Generic.IEnumerable<long> menuFlowIds = null,
            int? locationNo = null) => await _requestHandler.ExecuteAsync(GetFavoriteCombosRequestInfo(menuFlowIds, locationNo), cancellationToken);

        public async Task<ServiceResult<bool>> DeleteFavouriteComboAsync(long favouriteComboId) => await _requestHandler.ExecuteAsync(GetDeleteFavouriteComboRequestInfo(favouriteComboId));

        public PostRequestInfo<MemberFavouriteComboModel> GetSetFavouriteComboRequestInfo(MemberFavouriteComboModel model)
            => new PostRequestInfo<MemberFavouriteComboModel>(BaseUrl, model);

        /// <summary>
        /// The query keys come from nameof, so renaming menuFlowIds or locationNo changes the keys
        /// sent to the server.
        /// </summary>
        public GetRequestInfo<System.Collections.Generic.IEnumerable<MemberFavouriteComboModel>> GetFavoriteCombosRequestInfo(
            System.Collections.Generic.IEnumerable<long> menuFlowIds = null,
            int? locationNo = null) => new GetRequestInfo<System.Collections.Generic.IEnumerable<MemberFavouriteComboModel>>(BaseUrl
                .SetCollectionQueryParam(nameof(menuFlowIds), menuFlowIds)
                .SetQueryParam(nameof(locationNo), locationNo));

        /// <summary>
        /// The id is sent as a query parameter, not a path segment. For example, 42 gives
        /// favouriteOrders/combos?favouriteComboId=42 after the base URL.
        /// </summary>
        public DeleteRequestInfo<bool> GetDeleteFavouriteComboRequestInfo(long favouriteComboId) => new DeleteRequestInfo<bool>(BaseUrl
            .SetQueryParam(nameof(favouriteComboId), favouriteComboId));
    }
}
