/*
 * Loads the online menus for a location and order type and turns the API response into menu
 * models, with virtual brand menus first and the parent brand menu last. Public calls go through
 * SecureRunAsync, which is given an empty list as its fallback value. The current-order overload
 * returns an empty list at once when no order is set. The pickup time and the virtual brands are
 * read from the shared current order, so it must be populated before use. After a successful load,
 * image caching for the menus starts in the background and is not awaited.
 */
using System;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.OnlineMenu;
using ApiService.Interfaces;
using BusinessLogic.Core.Extensions;
using NORRATEC.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.OrderingModule.Services
{
    public class SolbeLioOnlineMenuService : BaseService,
                                               ISolbeLioOnlineMenuService
    {
        private readonly IOnlineMenuService _onlineMenuService;
        /// <summary>
        /// Shared current order that supplies the pickup date, location and virtual brands, read on
        /// every load.
        /// </summary>
        private readonly SolbeLioCurrentOrder _currentOrder;
        private readonly IAsyncHelper _asyncHelper;
        private readonly ISolbeLioImageService _solbeLioImageService;

        public SolbeLioOnlineMenuService(IMitarelLogger logger,
                                           IMitarelInternetConnectionHelper internetConnectionHelper,
                                           IRequestHandler requestHandler,
                                           IOnlineMenuService onlineMenuService,
                                           SolbeLioCurrentOrder currentOrder,
                                           IAsyncHelper asyncHelper,
                                           ISolbeLioImageService solbeLioImageService) : base(logger,
                                                                                                  internetConnectionHelper,
                                                                                                  requestHandler)
        {
            _onlineMenuService = onlineMenuService;
            _currentOrder = currentOrder;
            _asyncHelper = asyncHelper;
            _solbeLioImageService = solbeLioImageService;
        }

        public async Task<IReadOnlyCollection<OnlineMenuModel>> GetOnlineMenusForSelectedOrderTypeAsync(int orderTypeId,
                                                                                                        int locationNumber,
                                                                                                        CancellationToken cancellationToken)
        {
            // The lambda defers the real work so SecureRunAsync runs it, and an empty read-only
            // list is handed over as its fallback value.
            return await SecureRunAsync(() => InternalGetOnlineMenusForSelectedOrderTypeAsync(orderTypeId,
                                                                                              locationNumber,
                                                                                              cancellationToken),
                                        Enumerable.Empty<OnlineMenuModel>().ToReadOnlyList());
        }

        public async Task<IReadOnlyCollection<OnlineMenuModel>> GetOnlineMenusForCurrentOrderAsync(CancellationToken cancellationToken)
        {
            // Without a set order there is no order type or location to query, so no API call is
            // made.
            if (!_currentOrder.IsSet)
            {
                return Enumerable.Empty<OnlineMenuModel>().ToReadOnlyList();
            }

            return await GetOnlineMenusForSelectedOrderTypeAsync(_currentOrder.OrderType.Id,
                                                                 _currentOrder.Location.LocationNo,
                                                                 cancellationToken);
        }

        private async Task<IReadOnlyCollection<OnlineMenuModel>> InternalGetOnlineMenusForSelectedOrderTypeAsync(int orderTypeId,
                                                                                                                 int locationNumber,
                                                                                                                 CancellationToken cancellationToken)
        {
            // With no chosen pickup date, menus are requested for now plus the default pickup time
            // in minutes; for example, 12:00 with a default of 20 gives 12:20.
            var selectedDateTime = _currentOrder.SelectedPickUpDate ??
                                   DateTime.Now.AddMinutes(_currentOrder.GetDefaultPickupTime());
            var apiResult = await _onlineMenuService.GetOnlineMenusAsync(locationNumber,
                                                                         selectedDateTime.ToApiDateTime(),
                                                                         cancellationToken,
                                                                         orderTypeId: orderTypeId);

            // A cancelled or failed request yields an empty list and skips both conversion and
            // image caching.
            if (cancellationToken.IsCancellationRequested || !apiResult.IsSuccess)
            {
                return Enumerable.Empty<OnlineMenuModel>().ToReadOnlyList();
            }

            // Virtual brands always come from the current order's location, even when
            // locationNumber names another location. The list is materialised once, so the
            // background image task and the caller share the same items.
            var onlineMenus = ConvertResponseToModel(apiResult.Response,
                                                     _currentOrder.Location.VirtualBrands)
                             .ToReadOnlyList();

            //Fires a task and forgets, caches the images from the url
            _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetOnlineMenuImagesAsync(onlineMenus,
                                                                                                  cancellationToken),
                                           AsyncMode.NewTask);

            // Returned without waiting for the image caching, which runs on a new task with the
            // same cancellation token.
            return onlineMenus;
        }

        /// <summary>
        /// Puts virtual brand menus first, in response order, and the parent brand menu last; for
        /// example, a response of parent, brand 7, brand 9 becomes brand 7, brand 9, parent. A
        /// virtual menu whose VirtualLocationNo matches no brand Id is still added, with a null
        /// brand. Only the first menu without a VirtualLocationNo is kept as the parent.
        /// </summary>
        private static IEnumerable<OnlineMenuModel> ConvertResponseToModel(IEnumerable<OnlineMenuResponseModel> response,
                                                                           IEnumerable<SolbeLioVirtualBrand> virtualBrands)
        {
            // Materialised to a List so the response is enumerated once and List.Find can be used.
            var result = response.ToList();
            var menuModels = new List<OnlineMenuModel>();

            //Add all of the online menus for virtual brands first
            menuModels.AddRange(result.Where(onlineMenu => onlineMenu.VirtualLocationNo.HasValue)
                                      .Select(onlineMenu => new
                                       {
                                           OnlineMenu = onlineMenu,
                                           VirtualBrand = virtualBrands.FirstOrDefault(virtualBrand => onlineMenu.VirtualLocationNo == virtualBrand.Id)
                                       })
                                      .Select(tuple => new VirtualBrandOnlineMenuModel(tuple.OnlineMenu,
                                                                                       tuple.VirtualBrand)));

            //After the others, finally add the parent brand one
            var parentBrand = result.Find(onlineMenuResponse => !onlineMenuResponse.VirtualLocationNo.HasValue);

            // With no parent menu the result holds only virtual brand menus, and an empty response
            // gives an empty list.
            if (parentBrand is not null)
            {
                menuModels.Add(new OnlineMenuModel(parentBrand));
            }

            return menuModels;
        }
    }
}
