/*
 * A contract for getting a menu flow for a location number and an optional order type id, starting
 * from a flow id, a menu item or a reward. The item and reward type parameters are contravariant,
 * so an implementation written for a base item type can be assigned where a more derived item type
 * is expected. The batch method takes many menu items plus a handleCustomization switch that
 * defaults to true. Implementations decide what that switch means.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BusinessLogic.Core.Interfaces
{
    public interface IMenuFlowBusinessLogic<TMenuFlow, in TMenuItemModel, in TMenuFlowReward>
    {
        Task<TMenuFlow> GetMenuFlowAsync(int menuFlowId,
                                         int locationNo,
                                         CancellationToken cancellationToken,
                                         int? orderTypeId);

        Task<TMenuFlow> GetMenuFlowAsync(TMenuItemModel onlineMenuItemModel,
                                         int locationNo,
                                         CancellationToken cancellationToken,
                                         int? orderTypeId);

        Task<IEnumerable<TMenuFlow>> GetMenuFlowsAsync(IEnumerable<TMenuItemModel> onlineMenuItems,
                                                       int locationNo,
                                                       CancellationToken cancellationToken,
                                                       int? orderTypeId,
                                                       bool handleCustomization = true);

        Task<TMenuFlow> GetMenuFlowAsync(TMenuFlowReward menuFlowReward,
                                         int locationNo,
                                         CancellationToken cancellationToken,
                                         int? orderTypeId);
    }
}
