/*
 * Cancels an online order by handing its id to the injected online order service, always with a
 * fixed true flag.
 */
using ApiService.Interfaces;
using SolbeLio.OrderingModule.Interfaces;

namespace SolbeLio.OrderingModule.Services;

public class CancelOrderService : ICancelOrderService
{
    public CancelOrderService(IOnlineOrderService onlineOrderService)
    {
        _onlineOrderService = onlineOrderService;
    }

    private IOnlineOrderService _onlineOrderService;

    public async Task CancelOrderAsync(long orderId)
    {
        // Zero or negative ids return at once without calling the service, and no error is raised.
        if (orderId <= 0)
        {
            return;
        }

        await _onlineOrderService.CancelOnlineOrderAsync(orderId, true);
    }
}
