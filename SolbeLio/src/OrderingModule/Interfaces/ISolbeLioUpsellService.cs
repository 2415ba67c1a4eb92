/*
 * Gets menu flow upsells for an order; plu is optional and defaults to null.
 */
using ApiService.DTO.OnlineOrder;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioUpsellService
{
    Task<IEnumerable<SolbeLioUpsellProduct>> GetMenuFlowUpsellsAsync(OnlineOrderBusinessModel order, CancellationToken cancellationToken, long? plu = null);
}
