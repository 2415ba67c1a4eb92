/*
 * Asks the API for an online order's current queue position with one GET request. The public
 * method builds a request description through the private helper. It passes that description, with
 * the caller's cancellation token, to the _requestHandler inherited from TaskApiServiceBase, and
 * returns the resulting ServiceResult as is.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Interfaces;
using ApiService.Services.Base;
using SolbeLio.CoreModule.DTO;
using SolbeLio.CoreModule.Interfaces.Services;
namespace SolbeLio.CoreModule.ApiServices;

public class SolbeLioOrderQueueService : TaskApiServiceBase, ISolbeLioOrderQueueService
{
    public SolbeLioOrderQueueService(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
        : base(requestHandler, appAuthModel)
    {
    }
    
    /// <summary>
    /// Returns the current queue position for the particular online order.
    /// </summary>
    /// <param name="onlineOrderId">The <see cref="long"/> type id of the online order.</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> instance.</param>
    public async Task<ServiceResult<OnlineOrderCurrentQueuePosition>> GetCurrentQueuePositionAsync(long onlineOrderId, CancellationToken cancellationToken)
    {
        return await _requestHandler.ExecuteAsync<OnlineOrderCurrentQueuePosition>(GetCurrentQueuePositionRequestInfo(onlineOrderId), cancellationToken);
    }

    private GetRequestInfo<OnlineOrderCurrentQueuePosition> GetCurrentQueuePositionRequestInfo(long onlineOrderId)
    {
        const string segment = "KMSOnlineOrderPosition";
        var queryParams = new { onlineOrderId };
        // For onlineOrderId 42 the URL becomes
        // BaseUrl/terminals/KMSOnlineOrderPosition?onlineOrderId=42. The anonymous object's
        // property name serves as the query key.
        return new GetRequestInfo<OnlineOrderCurrentQueuePosition>(BaseUrl.AppendPathSegments("terminals", segment).SetQueryParams(queryParams));
    }
}
