/*
 * Reorders from a past order model, with no result value.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioReorderingService
{
    Task ReorderAsync(PastOrderModel pastOrder);
}
