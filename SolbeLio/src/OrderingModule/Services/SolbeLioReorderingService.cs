/*
 * Rebuilds the cart from a past order. ReorderAsync runs the work through the base SecureRunAsync.
 * If no order is set, the inner flow first starts one from the past order's location and order
 * type. It then navigates to the order screen, waits up to 30 seconds for a non-empty menu list,
 * and asks the ordering service which past items are still available. If any item is unavailable,
 * a popup lets the user stop, reconfigure and retry, or continue, and only the available items are
 * then added to the current order's cart.
 */
using System.Reactive.Linq;
using ApiService.Core.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.ViewModels;
using ApiService.Core.Interfaces;

using INorratecCartItem = BusinessLogic.Core.Interfaces.INorratecCartItem;

namespace SolbeLio.OrderingModule.Services;

public sealed class SolbeLioReorderingService : BaseService, ISolbeLioReorderingService
{
    private readonly IAppNavigationService      _navigationService;
    private readonly SolbeLioOnlineMenusAssignment _solbeLioOnlineMenusAssignment;
    private readonly SolbeLioCurrentOrder     _currentOrder;
    private readonly ISolbeLioOrderingService _orderingService;
    private readonly IOrderConfigHelper         _orderConfigHelper;
    private readonly IGenericPopupService       _genericPopupService;


    public SolbeLioReorderingService(SolbeLioCurrentOrder currentOrder,
                                       ISolbeLioOrderingService orderingService,
                                       IOrderConfigHelper orderConfigHelper,
                                       IAppNavigationService navigationService,
                                       IGenericPopupService genericPopupService,
                                       SolbeLioOnlineMenusAssignment solbeLioOnlineMenusAssignment,
                                       IMitarelLogger logger,
                                       IMitarelInternetConnectionHelper connectionHelper,
                                       IRequestHandler reqHandler)
        : base(logger, connectionHelper, reqHandler)
    {
        _navigationService           = navigationService;
        _genericPopupService         = genericPopupService;
        _solbeLioOnlineMenusAssignment = solbeLioOnlineMenusAssignment;
        _currentOrder        = currentOrder;
        _orderingService     = orderingService;
        _orderConfigHelper   = orderConfigHelper;
    }


    /// <summary>
    /// Also called again after the user reconfigures the order, so each retry goes back through
    /// SecureRunAsync.
    /// </summary>
    public async Task ReorderAsync(PastOrderModel pastOrder)
    {
        await SecureRunAsync(() => InternalReorderAsync(pastOrder));
    }


    private async Task InternalReorderAsync(PastOrderModel pastOrder)
    {
        // The configuration helper runs only when no order is set. If it returns false, the
        // reorder ends before any navigation.
        if (!_currentOrder.IsSet && !await _orderConfigHelper.StartOrderAsync(new OrderConfigModel(pastOrder.Location, pastOrder.OnlineOrder?.OrderTypeId)))
        {
            return;
        }

        await _navigationService.NavigateToAsync<OrderViewModel>();

        using CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));

        // The subject may hold null or empty lists before menus load. The Where skips those, and
        // FirstAsync takes the first real list. The token cancels after 30 seconds, so a menu that
        // never loads ends the wait instead of blocking it.
        IReadOnlyList<OnlineMenuModel> onlineMenus = await _solbeLioOnlineMenusAssignment.Subject
                                                                     .Where(onlineMenu => !onlineMenu.IsNullOrEmpty())
                                                                     .FirstAsync()
                                                                     .ToTaskAsync(cts.Token);

        await ReorderAvailableProductsAsync(pastOrder, onlineMenus);
    }


    private async Task ReorderAvailableProductsAsync(PastOrderModel pastOrder, IReadOnlyList<OnlineMenuModel> onlineMenus)
    {
        if (onlineMenus.IsNullOrEmpty())
        {
            return;
        }

        // Items from every menu are flattened into one sequence to be matched against the past
        // order.
        IEnumerable<SolbeLioOnlineMenuItemModel> allMenuItems = onlineMenus.SelectMany(menu => menu.AllItems);

        // Availability is checked against the current order's location and type. These can differ
        // from the past order's when an order was already set.
        AvailableProductsResult availableProductsResult = await _orderingService.GetAvailableProductsAsync(pastOrder, allMenuItems, _currentOrder.Location.LocationNo, _currentOrder.OrderType.Id, CancellationToken.None);

        if (availableProductsResult.IsAnyItemUnavailable)
        {
            GenericPopupResult result = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.ItemUnavailable);

            switch (result)
            {
                // Closing the popup abandons the reorder and adds nothing, not even the available
                // items.
                case GenericPopupResult.Closed:
                    return;

                case GenericPopupResult.Accept:
                {
                    // Accept opens a blank order configuration. If that completes, the whole
                    // reorder runs again, which re-checks availability under the new settings.
                    if (await _orderConfigHelper.StartOrderAsync(new OrderConfigModel()))
                    {
                        await ReorderAsync(pastOrder);
                    }

                    return;
                }

                // Decline breaks out of the switch, so only the available items are added.
                case GenericPopupResult.Decline:
                    break;

                // Throws for any popup result other than the three handled cases.
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, $"{result} is not supported.");
            }
        }

        if (!availableProductsResult.AvailableProducts.Any())
        {
            return;
        }

        foreach (INorratecCartItem cartItem in availableProductsResult.AvailableProducts)
        {
            _currentOrder.Cart.Add(cartItem);
        }
    }
}
