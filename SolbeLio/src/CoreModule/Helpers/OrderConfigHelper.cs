/*
 * Runs the steps that start an order: optionally waits for a device position, resolves a
 * preselected location, checks whether an existing cart may be dropped, then opens the order
 * configuration popup. StartOrderAsync drives these steps in order and returns true only when that
 * popup is confirmed; false means the user declined either the cart change or the configuration.
 * The current order object is shared state that this helper may cancel and whose cart it may
 * clear.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ApiService.DTO;
using BusinessLogic.Core.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.StoresModule.Subjects;
using SolbeLio.StoresModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Extensions;


namespace SolbeLio.CoreModule.Helpers;

public sealed class OrderConfigHelper : IOrderConfigHelper
{
    private readonly IPopupService _popupService;
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private readonly IGeoLocationService _geoLocationService;
    private readonly LocationsSubject _locationsSubject;

    public OrderConfigHelper(
        IPopupService popupService,
        SolbeLioCurrentOrder solbeLioCurrentOrder,
        IGeoLocationService geoLocationService,
        LocationsSubject locationsSubject)
    {
        _popupService = popupService;
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _geoLocationService = geoLocationService;
        _locationsSubject = locationsSubject;
    }

    public async Task<bool> StartOrderAsync(OrderConfigModel orderConfig = default)
    {
        // Asks for permission only when geolocation is enabled and the device is not already being
        // tracked; a refused request skips the position wait.
        var isGeolocationFlagSet = !_geoLocationService.IsTrackingDevicePosition
            && _geoLocationService.IsGeolocationEnabled;

        if (isGeolocationFlagSet)
        {
            isGeolocationFlagSet = await _geoLocationService.RequestForLocationPermissionAsync();
        }

        if (isGeolocationFlagSet)
        {
            // Holds the flow until the position stream yields its first non-empty value.
            await _geoLocationService.PositionChangedObservable
                .FirstAsync(position => !position.IsNullOrEmpty())
                .Throttle(TimeSpan.FromMilliseconds(100))
                .ToTask();
        }

        // An explicit location wins; otherwise the number is looked up in the current location
        // list, and a missing number or no match leaves it null.
        var preselectedLocation = orderConfig.PreselectedLocation ??
                                  (orderConfig.PreselectedLocationNo != null
                                      ? _locationsSubject.Value.FirstOrDefault(location =>
                                          location.LocationNo == orderConfig.PreselectedLocationNo)
                                      : null);

        // Only an order that is already set triggers the cart check; declining it stops here
        // without showing the configuration popup.
        if (_solbeLioCurrentOrder.IsSet && !await ClearCartIfUserAgreeAsync())
        {
            return false;
        }

        return await InternalStartOrderAsync(new OrderConfigNavigationModel(
            preselectedLocation,
            orderConfig.PreselectedOrderTypeId));
    }

    /// <summary>
    /// An empty cart counts as consent and shows no popup. Otherwise the change-store popup
    /// decides: only a confirmed location change cancels the current order if needed and empties
    /// the cart.
    /// </summary>
    private async Task<bool> ClearCartIfUserAgreeAsync()
    {
        if (!_solbeLioCurrentOrder.Cart.Items.Any())
        {
            return true;
        }

        var result = await _popupService.ShowPopupAsync<ChangeStoreViewModel, ChangeLocationResultModel>();
        if (!result.IsLocationChanged)
        {
            return false;
        }

        _solbeLioCurrentOrder.CancelOrderIfNeeded();
        _solbeLioCurrentOrder.Cart.Clear();
        return true;

    }
    private async Task<bool> InternalStartOrderAsync(OrderConfigNavigationModel navigationModel)
    {
        var configResult =
            await _popupService
                    .ShowPopupAsync<OrderConfigViewModel, OrderConfigNavigationModel, OrderConfigResultModel>(
                        navigationModel);
        // Any result other than Confirm or None throws.
        return configResult.Result switch
        {
            OrderingModule.Enums.OrderConfigResult.Confirm => true,
            OrderingModule.Enums.OrderConfigResult.None => false,
            _ => throw new ArgumentOutOfRangeException(nameof(configResult.Result),
                                                        $"{configResult.Result} is not supported.")
        };
    }
}
