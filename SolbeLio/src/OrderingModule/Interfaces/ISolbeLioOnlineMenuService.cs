/*
 * Contract for loading online menus asynchronously, either for the current order or for a given
 * order type and location number, returned as read-only collections.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.Interfaces;

public interface ISolbeLioOnlineMenuService
{
    Task<IReadOnlyCollection<OnlineMenuModel>> GetOnlineMenusForCurrentOrderAsync(CancellationToken cancellationToken);
    Task<IReadOnlyCollection<OnlineMenuModel>> GetOnlineMenusForSelectedOrderTypeAsync(int orderTypeId, int locationNumber, CancellationToken cancellationToken);
}
