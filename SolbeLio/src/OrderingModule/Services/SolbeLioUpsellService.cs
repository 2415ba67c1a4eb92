/*
 * Fetches upsell options for an order, optionally narrowed by a PLU. It flattens them into one
 * entry per available upsell product, each tagged with its upsell menu flow id. Image loading for
 * those entries starts in the background and is not awaited, so callers receive the list before
 * the images arrive.
 */
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.OrderingModule.Services;

public class SolbeLioUpsellService : ISolbeLioUpsellService
{
    private readonly IOnlineOrderService            _onlineOrderService;
    private readonly IAsyncHelper                   _asyncHelper;
    private readonly ISolbeLioImageService _solbeLioImageService;


    public SolbeLioUpsellService(IOnlineOrderService onlineOrderService,
                                   IAsyncHelper asyncHelper,
                                   ISolbeLioImageService solbeLioImageService)
    {
        _onlineOrderService    = onlineOrderService;
        _asyncHelper           = asyncHelper;
        _solbeLioImageService = solbeLioImageService;
    }


    public async Task<IEnumerable<SolbeLioUpsellProduct>> GetMenuFlowUpsellsAsync(OnlineOrderBusinessModel order, CancellationToken cancellationToken, long? plu = null)
    {
        ApiService.Common.DTO.ServiceResult<IEnumerable<MenuFlowUpsellModel>> response = await _onlineOrderService.GetUpsellsOptionsAsync(order, plu);

        // Cancellation is checked once the response is back, together with failure and an empty
        // response. Any of these returns an empty sequence.
        if (!response.IsSuccess || !response.Response.Any() || cancellationToken.IsCancellationRequested)
        {
            return Enumerable.Empty<SolbeLioUpsellProduct>();
        }

        // Example: two upsell models with 2 and 3 products give 5 entries, each carrying its
        // parent's UpsellMenuFlowId. ToList builds the list once, so the background task and the
        // caller share the same instances.
        List<SolbeLioUpsellProduct> upsells = response.Response.SelectMany(menuFlowUpsellModel => menuFlowUpsellModel.AvailableUpsellProducts.Select(product =>
                                                                                 new SolbeLioUpsellProduct(menuFlowUpsellModel.UpsellMenuFlowId, product)))
                                                            .ToList();

        // The caller's token is passed to image loading, which continues after this method
        // returns.
        _asyncHelper.FireTaskAndForget(() => GetImagesForProductsAsync(upsells, cancellationToken));

        return upsells;
    }



    private async Task GetImagesForProductsAsync(IEnumerable<SolbeLioUpsellProduct> upsells, CancellationToken cancellationToken)
    {
        await _solbeLioImageService.GetUpsellImagesAsync(upsells, cancellationToken);
    }
}
