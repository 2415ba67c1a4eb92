using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Services used to get images from image service and update current model image properties
/// </summary>
public interface ISolbeLioImageService
{
    /// <summary>
    /// Gets image source for menu image
    /// </summary>
    /// <param name="onlineMenus">Online menu models to get image for</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetOnlineMenuImagesAsync(IEnumerable<OnlineMenuModel> onlineMenus, CancellationToken cancellationToken);

    /// <summary>
    ///  Gets image source for promotions
    /// </summary>
    /// <param name="promotions">Promotion models to get image for</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetPromotionsImagesAsync(IEnumerable<SolbeLioPromotion> promotions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source for loyalty programs on Special offers section
    /// </summary>
    /// <param name="loyaltyPrograms">Loyalty program models</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetLoyaltyProgramsImagesAsync(IEnumerable<SolbeLioLoyaltyProgram> loyaltyPrograms, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source from images provided by product
    /// </summary>
    /// <param name="product">Product</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetProductImagesAsync(SolbeLioProduct product, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source from images provided by products
    /// </summary>
    /// <param name="products">List of products</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetProductsImagesAsync(IEnumerable<SolbeLioProduct> products, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source from images provided by menu flow
    /// </summary>
    /// <param name="menuFlow">Menu flow</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetMenuFlowImagesAsync(SolbeLioMenuFlow menuFlow, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source from images provided by menu flows
    /// </summary>
    /// <param name="menuFlows">List of menu flows</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetMenuFlowsImagesAsync(IEnumerable<SolbeLioMenuFlow> menuFlows, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source from images provided by Upsell
    /// </summary>
    /// <param name="upsells">List of Upsells</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetUpsellImagesAsync(IEnumerable<SolbeLioUpsellProduct> upsells, CancellationToken cancellationToken);

    /// <summary>
    /// Gets image source for images on Introduction screens
    /// </summary>
    /// <param name="introductionPages">Introduction pages models</param>
    /// <param name="cancellationToken">Cancellation token</param>
    Task GetIntroductionPagesImagesAsync(IEnumerable<SolbeLioIntroductionPage> introductionPages, CancellationToken cancellationToken);
}
