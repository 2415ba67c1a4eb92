/*
 * Gets an online order's current queue position by its long id, wrapped in a ServiceResult and
 * cancellable by token.
 */
using ApiService.Common.DTO;
using SolbeLio.CoreModule.DTO;

namespace SolbeLio.CoreModule.Interfaces.Services;

public interface ISolbeLioOrderQueueService
{
    Task<ServiceResult<OnlineOrderCurrentQueuePosition>> GetCurrentQueuePositionAsync(
        long onlineOrderId,
        CancellationToken cancellationToken);
}
