/*
 * Builds and sends the two clerk read requests: a clerk looked up by id, and the auth data of the
 * current clerk. BaseUrl is not overridden here, so each builder writes its full path from the
 * inherited base, and each async method passes its builder's descriptor and the caller's
 * cancellation token to the request handler.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class ClerkService : TaskApiServiceBase, IClerkService
    {
        public ClerkService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {

        }

        public GetRequestInfo<ClerkModel> GetClerkRequestInfo(long id)
        {
            // The id becomes the last path segment; id 42 gives base/clerks/42.
            return new GetRequestInfo<ClerkModel>(BaseUrl.AppendPathSegments("clerks", id));
        }

        public GetRequestInfo<ClerkAuthData> GetCurrentUserRequestInfo()
        {
            // The auth/clerk prefix is written out here because this class adds no segment to
            // BaseUrl.
            return new GetRequestInfo<ClerkAuthData>(BaseUrl.AppendPathSegments("auth", "clerk", "currentUser"));
        }

        public async Task<ServiceResult<ClerkModel>> GetClerkAsync(long id, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetClerkRequestInfo(id), cancellationToken);
        }

        public async Task<ServiceResult<ClerkAuthData>> GetCurrentUserAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetCurrentUserRequestInfo(), cancellationToken);
        }
    }
}
