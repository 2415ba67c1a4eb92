using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;

namespace SolbeLio.OrderingModule.Interfaces;

/// <summary>
/// Menu flow loading with the app's own menu flow, menu item and reward models.
/// </summary>
public interface ISolbeLioMenuFlowBusinessLogic : IMenuFlowBusinessLogic<SolbeLioMenuFlow, SolbeLioOnlineMenuItemModel, NorratecMenuFlowReward>
{
}
