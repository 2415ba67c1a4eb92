/*
 * Fetches the online menus for the current order and turns the response DTOs into menu models for
 * the menus subject. GetOnlineMenusAsync builds the request from the order's location, pickup time
 * and order type, then hands it to the base RunAsync. The base then calls TryGetResponse and
 * ConvertPayloadToModelAsync. On a failed call, TryGetResponse first publishes the default value.
 * Conversion can drop sold-out products, maps each virtual-brand menu to its brand, appends the
 * main menu last and starts image loading without waiting for it.
 */
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using ApiService.Common.Extensions;
using ApiService.DTO.Enums;
using BusinessLogic.Core.Extensions;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Extensions;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Subjects;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Core.Abstractions.Interfaces;
using ApiService.DTO.OnlineMenu;

namespace SolbeLio.OrderingModule.Assignments;

public class SolbeLioOnlineMenusAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioOnlineMenusSubject, IReadOnlyList<OnlineMenuModel>, IEnumerable<OnlineMenuResponseModel>>
{
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly IOnlineMenuService _onlineMenuService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly ISolbeLioImageService _solbeLioImageService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;

    public SolbeLioOnlineMenusAssignment(
        SolbeLioOnlineMenusSubject subject,
        IRequestHandler requestHandler,
        ApiService.Common.Interfaces.IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        MITAREL.Agnostics.Abstractions.Interfaces.IMitarelLogger logger,
        MITAREL.Common.Abstractions.Interfaces.IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        SolbeLioCurrentOrder currentOrder,
        IOnlineMenuService onlineMenuService,
        IAsyncHelper asyncHelper,
        ISolbeLioImageService solbeLioImageService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings) : base(subject, Enumerable.Empty<OnlineMenuModel>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _currentOrder = currentOrder;
        _onlineMenuService = onlineMenuService;
        _asyncHelper = asyncHelper;
        _solbeLioImageService = solbeLioImageService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
    }

    public async Task<IReadOnlyList<OnlineMenuModel>> GetOnlineMenusAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        // A current order is a precondition; without one, this throws InvalidOperationException
        // before any request is made.
        if (!_currentOrder.IsSet)
        {
            throw new InvalidOperationException($"{nameof(GetOnlineMenusAsync)} method should not be called without setting the current order");
        }

        // With no chosen pickup date, the time falls back to now plus the default pickup time in
        // minutes; a default of 20 at 12:00 gives 12:20.
        var selectedPickUpDate = _currentOrder.SelectedPickUpDate ?? DateTime.Now.AddMinutes(_currentOrder.GetDefaultPickupTime());
        // The request carries no argument, and forceRefresh is passed on to the base RunAsync
        // unchanged.
        return await RunAsync(_onlineMenuService.GetOnlineMenusRequestInfo(_currentOrder.Location.LocationNo, selectedPickUpDate.ToApiDateTime(), true, false, _currentOrder.OrderType.Id), cancellationToken, argument: null, forceRefresh: forceRefresh);
    }

    protected override Result<IEnumerable<OnlineMenuResponseModel>, MITAREL.Agnostics.Abstractions.Flow.Error> TryGetResponse(ApiService.Common.DTO.ServiceResult<IEnumerable<OnlineMenuResponseModel>> serviceResult)
    {
        // On failure, _defaultValue is published before the base handles the result, so
        // subscribers receive it in place of earlier menus.
        if (!serviceResult.IsSuccess)
        {
            OnData(_defaultValue);
        }

        return base.TryGetResponse(serviceResult);
    }

    protected override ValueTask<IReadOnlyList<OnlineMenuModel>> ConvertPayloadToModelAsync(IEnumerable<OnlineMenuResponseModel> payload, object? argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null payload yields _defaultValue in place of a list.
        if (payload is null)
        {
            return new ValueTask<IReadOnlyList<OnlineMenuModel>>(_defaultValue);
        }

        // The payload is materialised once, so the filtering below and the mapping work on the
        // same response objects, and List.Find is available.
        var onlineMenuResponses = payload.ToList();
        var onlineMenus = new List<OnlineMenuModel>();

        if (_solbeLioInstanceSettings.HideSoldOutItems)
        {
            // Pages without products are skipped; each remaining page has its Products replaced
            // with a filtered list, which changes the response objects in place.
            foreach (var menuPage in onlineMenuResponses.SelectMany(menu => menu.Pages, (menu, menuPage) => new { menu, menuPage }).Where(x => x.menuPage.Products.Any()).Select(x => x.menuPage))
            {
                menuPage.Products = menuPage.Products.Where(product => product.State != ProductExclusionState.SoldOut).ToList();
            }
        }

        // Each response with a VirtualLocationNo becomes a virtual-brand menu, paired with the
        // location's brand of the same Id, or with null when no brand matches. Responses keep
        // their order.
        onlineMenus.AddRange(onlineMenuResponses.Where(onlineMenu => onlineMenu.VirtualLocationNo.HasValue).Select(onlineMenu => new { onlineMenu, virtualBrand = _currentOrder.Location.VirtualBrands.FirstOrDefault(virtualBrand => onlineMenu.VirtualLocationNo == virtualBrand.Id) }).Select(tuple => new VirtualBrandOnlineMenuModel(tuple.onlineMenu, tuple.virtualBrand)));

        // Find returns only the first response without a VirtualLocationNo, so at most one main
        // menu is added. For responses A (brand 5), B (none) and C (brand 7), the result is A, C,
        // then B.
        var mainOnlineMenu = onlineMenuResponses.Find(onlineMenuResponse => !onlineMenuResponse.VirtualLocationNo.HasValue);

        if (mainOnlineMenu is not null)
        {
            onlineMenus.Add(new OnlineMenuModel(mainOnlineMenu));
        }

        // Image loading is started and not awaited, so the list is returned before any images
        // arrive.
        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetOnlineMenuImagesAsync(onlineMenus, cancellationToken));

        return new ValueTask<IReadOnlyList<OnlineMenuModel>>(onlineMenus);
    }
}
