/*
 * Exposes the rewards assignment's list of unredeemed rewards and redeems one reward into the
 * current order through a chain of popups. A redemption first shows the reward popup and checks
 * the cart. It then reuses the current order or starts a new one, and dispatches on the reward
 * type. A menu-flow reward opens the menu-flow popup, a sale discount goes onto the cart, and an
 * item discount is attached to a product. After the dispatch returns, the user is sent to the
 * order view. The shared _currentOrder cart is read and changed throughout, and an unavailable
 * menu flow can start a new order and rerun the whole redemption recursively.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.RewardsModule.Assignments;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.RewardsModule.Services;

public sealed class SolbeLioRewardsService : BaseService, ISolbeLioRewardsService
{
    private readonly SolbeLioRewardsAssignment _solbeLioRewardsAssignment;
    /// <summary>
    /// Shared order state. Every redemption branch reads or changes its cart, and its location and
    /// order type select the menu flow to fetch.
    /// </summary>
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly IPopupService _popupService;
    private readonly ISolbeLioMenuFlowService _solbeLioMenuFlowService;
    private readonly IAppNavigationService _navigationService;
    private readonly IOrderConfigHelper _orderConfigHelper;
    private readonly IGenericPopupService _genericPopupService;

    public SolbeLioRewardsService(
        SolbeLioRewardsAssignment solbeLioRewardsAssignment,
        SolbeLioCurrentOrder currentOrder,
        IPopupService popupService,
        ISolbeLioMenuFlowService solbeLioMenuFlowService,
        IGenericPopupService genericPopupService,
        IAppNavigationService navigationService,
        IOrderConfigHelper orderConfigHelper,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper connectionHelper,
        IRequestHandler reqHandler) : base(logger, connectionHelper, reqHandler)
    {
        _solbeLioRewardsAssignment = solbeLioRewardsAssignment;
        _currentOrder = currentOrder;
        _popupService = popupService;
        _genericPopupService = genericPopupService;
        _solbeLioMenuFlowService = solbeLioMenuFlowService;
        _navigationService = navigationService;
        _orderConfigHelper = orderConfigHelper;
    }

    /// <summary>
    /// The result comes straight from the assignment, so it holds only NotRedeemed rewards and
    /// obeys the same enabled and logged-in checks.
    /// </summary>
    public async Task<IReadOnlyCollection<NorratecRewardBase>> GetActiveRewardsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await _solbeLioRewardsAssignment.GetRewardsAsync(cancellationToken, forceRefresh);
    }

    public IObservable<IReadOnlyCollection<NorratecRewardBase>> ObserveActiveRewards(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return _solbeLioRewardsAssignment.ObserveRewards(cancellationToken, forceRefresh);
    }

    public async Task RedeemRewardAsync(NorratecRewardBase reward, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalRedeemRewardAsync(reward, cancellationToken));
    }

    private async Task InternalRedeemRewardAsync(NorratecRewardBase rewardToRedeem, CancellationToken cancellationToken)
    {
        // The popup and cart checks run before any order is started, so a declined or duplicate
        // reward never creates an order.
        if (!await HandleShowRewardPopupAsync(rewardToRedeem, cancellationToken)) return;

        // An existing order is reused; otherwise StartOrderAsync must succeed. The token is
        // checked again after these awaits, so a cancelled run makes no cart change.
        var shouldContinueOrder = _currentOrder.IsSet || await _orderConfigHelper.StartOrderAsync();
        if (!shouldContinueOrder || cancellationToken.IsCancellationRequested) return;

        switch (rewardToRedeem)
        {
            case NorratecMenuFlowReward menuFlowReward:
                await RedeemMenuFlowRewardAsync(menuFlowReward, cancellationToken);
                break;

            case NorratecSaleDiscountReward saleDiscountReward:
                RedeemSaleDiscountReward(saleDiscountReward);
                break;

            case NorratecItemDiscountReward itemDiscountReward:
                await RedeemItemDiscountRewardAsync(itemDiscountReward);
                break;

            // Only the three reward types built by the response mapping are handled. Any other
            // subclass throws, possibly after a new order was already started above.
            default:
                throw new ArgumentException($"Unknown reward type: {rewardToRedeem.GetType()}");
        }

        // This runs after every branch that returns normally. That includes item-discount branches
        // that ended with an error toaster and menu-flow attempts that returned early.
        await _navigationService.NavigateToAsync<OrderViewModel>();
    }

    private async Task RedeemItemDiscountRewardAsync(NorratecItemDiscountReward itemDiscountReward)
    {
        // Matching is by Id. If the same reward is already attached to any product in the cart, it
        // is refused rather than attached twice.
        var isProductAlreadyCouponed = _currentOrder.Cart.Items.OfType<SolbeLioProduct>()
            .Any(product => product.ItemDiscountReward?.Id == itemDiscountReward.Id);
        if (isProductAlreadyCouponed)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
                new ToasterNavigationModel(ToasterState.Error, TextResources.RewardAlreadyAssignedToProductText));
            return;
        }

        // LastOrDefault picks the last listed product without an item discount. For example, a
        // cart [A with coupon, B, C] gives C, and an empty cart or one where every product has a
        // coupon gives null.
        var productToReward = _currentOrder.Cart.Items
            .OfType<SolbeLioProduct>()
            .LastOrDefault(product => product.ItemDiscountReward == null);

        if (productToReward == null)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
                new ToasterNavigationModel(ToasterState.Error, TextResources.RewardNoItemInCartErrorText));
            return;
        }

        productToReward.ItemDiscountReward = itemDiscountReward;
        await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
            new ToasterNavigationModel(ToasterState.Success, TextResources.RewardAddItemInCartSuccessText));
    }

    /// <summary>
    /// Returns true only when the user redeems in the popup, cancellation was not requested, a sale
    /// discount has at least one cart item to apply to, and the reward is not already in the cart.
    /// </summary>
    private async Task<bool> HandleShowRewardPopupAsync(NorratecRewardBase reward, CancellationToken cancellationToken)
    {
        var result = await _popupService.ShowPopupAsync<RewardViewModel, RewardNavigationModel, RewardPopupResultModel>(new RewardNavigationModel(reward));

        if (!result.IsRedeemed || cancellationToken.IsCancellationRequested) return false;

        if (_currentOrder.Cart.Items.IsEmpty && reward is NorratecSaleDiscountReward)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
                new ToasterNavigationModel(ToasterState.Error, TextResources.RewardNoItemInCartErrorText));
            return false;
        }

        // This duplicate check covers rewards held as cart items and the cart's single
        // sale-discount reward. Item discounts attached to products are checked later, in
        // RedeemItemDiscountRewardAsync.
        if (_currentOrder.Cart.Items.OfType<NorratecRewardBase>().Any(item => item.Id.Equals(reward.Id)) ||
            _currentOrder.Cart.SaleDiscountReward?.Id == reward.Id)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
                new ToasterNavigationModel(ToasterState.Error, TextResources.RewardAlreadyInCartText));
            return false;
        }

        return true;
    }

    private async Task RedeemMenuFlowRewardAsync(NorratecMenuFlowReward menuFlowReward, CancellationToken cancellationToken)
    {
        // The menu-flow fetch runs with CancellationToken.None, so a GUI cancellation cannot abort
        // it. The caller's token is only checked after the fetch.
        var cancellationTokenWithoutGuiCancelation = CancellationToken.None;
        var menuFlow = await _solbeLioMenuFlowService.GetMenuFlowFromRewardAsync(menuFlowReward, _currentOrder.Location.LocationNo, _currentOrder.OrderType.Id, cancellationTokenWithoutGuiCancelation);

        // A null menu flow gives a null state. That is not Available, so it goes through the
        // item-unavailable popup.
        var exclusionState = menuFlow?.AvailabilityState;
        if (!await IsItemAvailableAsync(exclusionState, menuFlowReward, cancellationToken) || cancellationToken.IsCancellationRequested)
        {
            return;
        }
        // The fetched menu flow is stored on the reward itself before the popup opens, so it
        // travels into the popup with the reward.
        menuFlowReward.MenuFlow = menuFlow;
        await _popupService.ShowPopupAsync<RewardMenuFlowViewModel, RewardMenuFlowPopupNavigationModel, MenuFlowResultModel>
            (new RewardMenuFlowPopupNavigationModel(menuFlowReward, ItemPopupMode.New));
    }

    /// <summary>
    /// The cart exposes a single SaleDiscountReward, which this call sets or replaces. No product
    /// is touched.
    /// </summary>
    private void RedeemSaleDiscountReward(NorratecSaleDiscountReward productReward)
    {
        _currentOrder.Cart.AddOrReplaceSaleDiscountReward(productReward);
    }

    /// <summary>
    /// Returns true only for state Available. On Accept it starts a new order and reruns the whole
    /// redemption recursively, then returns false so the outer call does not apply the reward a
    /// second time.
    /// </summary>
    private async Task<bool> IsItemAvailableAsync(ApiService.DTO.Enums.ProductExclusionState? exclusionState, NorratecRewardBase reward,
        CancellationToken cancellationToken)
    {
        if (exclusionState == ApiService.DTO.Enums.ProductExclusionState.Available)
        {
            return true;
        }

        var result = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.ItemUnavailable);
        switch (result)
        {
            case GenericPopupResult.Accept:
                // If no new order is started, nothing is redeemed and the outer call stops as
                // well.
                if (!await _orderConfigHelper.StartOrderAsync())
                {
                    return false;
                }

                // The recursive run starts again at the reward popup, so the user confirms the
                // reward once more, now against the new order.
                await InternalRedeemRewardAsync(reward, cancellationToken);
                return false;

            case GenericPopupResult.Closed:
            case GenericPopupResult.Decline:
                return false;

            default:
                // Only Accept, Closed and Decline are handled. Any other result value throws here
                // instead of being treated as a refusal.
                throw new ArgumentOutOfRangeException(nameof(result), result, $"{result} is not supported.");
        }
    }
}
