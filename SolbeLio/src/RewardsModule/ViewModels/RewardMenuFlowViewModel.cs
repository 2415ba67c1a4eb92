/*
 * Backs the popup that customises a menu-flow reward, either before adding it to the cart or while
 * editing one already in the cart. InitializeAsync must run first: it stores the reward and mode
 * and builds MenuFlow. Both commands then write MenuFlow back onto the reward before changing the
 * cart and closing the popup.
 */
using BusinessLogic.Core.Models.Rewards;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models;
using MITAREL.Analytics.Abstractions.Models.Events;
using SolbeLio.RewardsModule.NavigationModels;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.RewardsModule.ViewModels;

public class RewardMenuFlowViewModel : MenuFlowCustomisationViewModelBase, IInitializeWith<RewardMenuFlowPopupNavigationModel>
{
    private readonly ISolbeLioMenuFlowService _solbeLioMenuFlowService;
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly ISolbeLioInstanceSettings _instanceSettings;
    /// <summary>
    /// Set only by InitializeAsync; both commands dereference it, so they rely on initialisation
    /// having completed.
    /// </summary>
    private NorratecMenuFlowReward _reward;

    public ICommand AddToOrderCommand { get; }
    public ICommand SaveEditedRewardCommand { get; }

    public RewardMenuFlowViewModel(IAppNavigationService navigationService, IPopupService popupService,
        SolbeLioCurrentOrder currentOrder, ISolbeLioMenuFlowService solbeLioMenuFlowService,
        ISolbeLioInstanceSettings instanceSettings, IMitarelAnalyticsService mitarelAnalyticsService)
        : base(navigationService, popupService, instanceSettings)
    {
        _currentOrder = currentOrder;
        _solbeLioMenuFlowService = solbeLioMenuFlowService;
        _instanceSettings = instanceSettings;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        AddToOrderCommand = new RelayCommand(OnAddToOrderCommand);
        SaveEditedRewardCommand = new RelayCommand(OnSaveEditedRewardCommand);
    }

    public async Task InitializeAsync(RewardMenuFlowPopupNavigationModel navigationData)
    {
        _reward = navigationData.MenuFlowReward;
        Mode = navigationData.Mode;
        // Edit mode works on a copy of the reward's menu flow, so changes reach the reward only
        // when SaveEditedRewardCommand assigns it back; the early return also skips the quantity
        // reset and the analytics event.
        if (Mode == ItemPopupMode.Edit)
        {
            MenuFlow = ((SolbeLioMenuFlow)_reward.MenuFlow).Copy(false);
            return;
        }

        // A menu flow already on the reward is reused; only when it is null is one fetched for the
        // current order's location number and order type.
        MenuFlow = (SolbeLioMenuFlow)_reward.MenuFlow ??
               await _solbeLioMenuFlowService.GetMenuFlowFromRewardAsync(_reward, _currentOrder.Location.LocationNo,
                   _currentOrder.OrderType.Id, _cancellationToken);
        // A new selection always starts at quantity one, whichever source supplied the menu flow.
        MenuFlow.Quantity = 1;

        // Logs a view event for one item priced at the menu flow's total, with Yield wrapping the
        // single analytics item as a sequence.
        _mitarelAnalyticsService.LogEvent(new ViewItemMitarelAnalyticsEvent(MenuFlow.TotalPrice, _instanceSettings.CurrencyCode, _reward.ToNorratecAnalyticsEventItemModel(_currentOrder.Location.LocationNo).Yield()));
    }

    void OnAddToOrderCommand()
    {
        _reward.MenuFlow = MenuFlow;
        _currentOrder.Cart.Add(_reward);
        ClosePopup(new MenuFlowResultModel(MenuFlow));
    }

    void OnSaveEditedRewardCommand()
    {
        _reward.MenuFlow = MenuFlow;

        // The same reward instance is passed as both the item to find and its replacement, because
        // its MenuFlow was just updated on that instance.
        _currentOrder.Cart.ReplaceItemWith(_reward, _reward);
        ClosePopup(default);
    }
}
