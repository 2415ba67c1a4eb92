/*
 * Cancels an order identified by its numeric id, with no result value.
 */
namespace SolbeLio.OrderingModule.Interfaces;

public interface ICancelOrderService
{
    Task CancelOrderAsync(long orderId);
}
