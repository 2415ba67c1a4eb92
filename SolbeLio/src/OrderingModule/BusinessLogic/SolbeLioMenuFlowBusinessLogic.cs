/*
 * Adapts the generic menu-flow business logic to SolbeLio types. The base class works with the
 * menu-flow service and decides when these overrides run. This class supplies the factories that
 * build a SolbeLioMenuFlow from a MenuFlowDetailsModel in three variants: with no image, from an
 * online menu item, or from an image URI. It sends product loading to the SolbeLio product service
 * and image loading to the SolbeLio image service. It keeps no state of its own beyond those two
 * injected services.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using ApiService.DTO.MenuFlow;
using ApiService.Interfaces;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using BusinessLogic.Services;
using NORRATEC.Mvvm.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.OrderingModule.BusinessLogic;

public class SolbeLioMenuFlowBusinessLogic :
    MenuFlowBusinessLogic<SolbeLioMenuFlow, SolbeLioProduct, SolbeLioOnlineMenuItemModel,
        SolbeLioMenuFlowProduct, SolbeLioMenuFlowPageModel, NorratecMenuFlowReward>, ISolbeLioMenuFlowBusinessLogic
{
    #region Declarations

    private readonly ISolbeLioImageService _solbeLioImageService;
    private readonly ISolbeLioProductService _solbeLioProductService;

    #endregion

    #region Constructor

    public SolbeLioMenuFlowBusinessLogic(IMenuFlowService menuFlowService, IAsyncHelper asyncHelper,
        ISolbeLioImageService solbeLioImageService, ISolbeLioProductService solbeLioProductService,
        IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler) :
        base(menuFlowService, asyncHelper, logger, internetConnectionHelper, requestHandler)
    {
        _solbeLioImageService = solbeLioImageService;
        _solbeLioProductService = solbeLioProductService;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// The null is cast to NorratecImageSource so the call binds to the image-source constructor
    /// rather than the online-menu-item one; the result is a menu flow with no image.
    /// </summary>
    protected override SolbeLioMenuFlow CreateMenuFlow(MenuFlowDetailsModel response)
    {
        return new SolbeLioMenuFlow(response, (NorratecImageSource?)null);
    }

    /// <summary>
    /// Builds the menu flow from the details together with the matching online menu item.
    /// </summary>
    protected override SolbeLioMenuFlow CreateMenuFlow(MenuFlowDetailsModel response,
        SolbeLioOnlineMenuItemModel onlineMenuItemModel)
    {
        return new SolbeLioMenuFlow(response, onlineMenuItemModel);
    }

    /// <summary>
    /// Wraps the URI in an image source, reaching the same constructor as the imageless overload
    /// but with an image.
    /// </summary>
    protected override SolbeLioMenuFlow CreateMenuFlow(MenuFlowDetailsModel response, Uri imageUri)
    {
        return new SolbeLioMenuFlow(response, new NorratecImageSource(imageUri));
    }

    /// <summary>
    /// Gets the menu-flow products, with their ingredients, for the given location number, and
    /// returns the service's result unchanged.
    /// </summary>
    protected override async Task<IEnumerable<SolbeLioProduct>> GetProductsAsync(int locationNo,
        IEnumerable<SolbeLioMenuFlowProduct> product, CancellationToken cancellationToken)
    {
        return await _solbeLioProductService.GetProductsWithIngredientsAsync(locationNo, product, cancellationToken);
    }

    /// <summary>
    /// Returns the service task without awaiting it, so any failure surfaces only to whoever awaits
    /// the returned task.
    /// </summary>
    protected override Task HandleMenuFlowImagesAsync(SolbeLioMenuFlow menuFlow, CancellationToken cancellationToken)
    {
        return _solbeLioImageService.GetMenuFlowImagesAsync(menuFlow, cancellationToken);
    }

    /// <summary>
    /// The batch counterpart of the single-menu-flow image load, delegated in the same way.
    /// </summary>
    protected override Task HandleMenuFlowsImagesAsync(IEnumerable<SolbeLioMenuFlow> menuFlows,
        CancellationToken cancellationToken)
    {
        return _solbeLioImageService.GetMenuFlowsImagesAsync(menuFlows, cancellationToken);
    }

    #endregion
}
