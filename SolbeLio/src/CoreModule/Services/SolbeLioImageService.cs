/*
 * Fills in image URLs on ordering models (online menus, upsells, promotions, loyalty programs,
 * products, menu flows and introduction pages) and then asks the image cache for those URLs. Each
 * public method hands its private Internal counterpart to the base class's SecureRunAsync. The
 * Internal methods collect ids from the models and send them to _imageService, in one request or
 * one per page, category or flow. They match each returned image back to its model by parent id
 * and write the URL straight onto that model, so callers see results only through the objects they
 * passed in. Cache loading is then either awaited or handed to _asyncHelper.FireTaskAndForget
 * without being awaited. Most paths check the cancellation token right after a fetch and stop
 * before writing anything.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.DTO;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.DTO.Image;
using ApiService.DTO.Enums;

using BusinessLogic.Core.Models.Product;

using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Models;

using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Models.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.MenuFlow;

using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.CoreModule.Services;

/// <summary>
/// Apart from its three injected services the class keeps no state, so concurrent calls share
/// nothing but those services and the models passed to them.
/// </summary>
public class SolbeLioImageService : BaseService, ISolbeLioImageService
{
    /// <summary>
    /// Source of image URLs. Some endpoints return a wrapper with IsSuccess and Response, others a
    /// plain sequence that is only checked for emptiness.
    /// </summary>
    private readonly IImageService _imageService;
    /// <summary>
    /// Starts the cache loads and single-flow fetches that the calling method does not await.
    /// </summary>
    private readonly IAsyncHelper _asyncHelper;
    /// <summary>
    /// Used only by LoadImageAsync; every load or preload in this class is a GetImageAsync call on
    /// this service.
    /// </summary>
    private readonly IImageCacheService _imageCacheService;

    public SolbeLioImageService(IMitarelLogger logger,
        IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler,
        IImageService imageService,
        IAsyncHelper asyncHelper,
        IImageCacheService imageCacheService) : base(logger, internetConnectionHelper, requestHandler)
    {
        _imageService = imageService;
        _asyncHelper = asyncHelper;
        _imageCacheService = imageCacheService;
    }

    /// <summary>
    /// Every public entry point has the same shape: it forwards the models and the token unchanged
    /// to the matching Internal method through SecureRunAsync.
    /// </summary>
    public async Task GetOnlineMenuImagesAsync(IEnumerable<OnlineMenuModel> onlineMenus, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetOnlineMenuImagesAsync(onlineMenus, cancellationToken));
    }

    public async Task GetUpsellImagesAsync(IEnumerable<SolbeLioUpsellProduct> upsells, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetUpsellImagesAsync(upsells, cancellationToken));
    }

    public async Task GetPromotionsImagesAsync(IEnumerable<SolbeLioPromotion> promotions, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetPromotionsImagesAsync(promotions, cancellationToken));
    }

    public async Task GetLoyaltyProgramsImagesAsync(IEnumerable<SolbeLioLoyaltyProgram> loyaltyPrograms, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetLoyaltyProgramsImagesAsync(loyaltyPrograms, cancellationToken));
    }

    public async Task GetProductImagesAsync(SolbeLioProduct product, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetProductImagesAsync(product, cancellationToken));
    }

    public async Task GetProductsImagesAsync(IEnumerable<SolbeLioProduct> products, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetProductsImagesAsync(products, cancellationToken));
    }

    public async Task GetMenuFlowImagesAsync(SolbeLioMenuFlow menuFlow, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetMenuFlowImagesAsync(menuFlow, cancellationToken));
    }

    public async Task GetMenuFlowsImagesAsync(IEnumerable<SolbeLioMenuFlow> menuFlows, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetMenuFlowsImagesAsync(menuFlows, cancellationToken));
    }

    public async Task GetIntroductionPagesImagesAsync(IEnumerable<SolbeLioIntroductionPage> introductionPages, CancellationToken cancellationToken)
    {
        await SecureRunAsync(() => InternalGetIntroductionPagesImagesAsync(introductionPages, cancellationToken));
    }

    /// <summary>
    /// Runs in the background from InternalGetMenuFlowImagesAsync. A null Response or a null
    /// ImageUrl ends the call and leaves the flow untouched.
    /// </summary>
    private async Task GetMenuFlowImageAsync(SolbeLioMenuFlow menuFlow, CancellationToken cancellationToken)
    {
        var result = await _imageService.GetMenuFlowImageAsync(menuFlow.Id, cancellationToken);
        var imageUrl = result.Response?.ImageUrl;
        if (imageUrl is null)
        {
            return;
        }

        menuFlow.Image.Url = result.Response.ImageUrl;
        // The load is awaited here, but only inside the background task, so the original caller
        // never waits for it.
        await LoadImageAsync(imageUrl);
    }

    /// <summary>
    /// Batch form for several flows: one request carries all flow ids, and the images are matched
    /// back through a join on ParentId.
    /// </summary>
    private async Task GetMenuFlowsImageAsync(IEnumerable<SolbeLioMenuFlow> menuFlows, CancellationToken cancellationToken)
    {
        var result = await _imageService
            .GetMenuFlowsImagesAsync(menuFlows.Select(menuFlow => (long)menuFlow.Id), cancellationToken);

        if (!result.IsSuccess)
        {
            return;
        }

        // Null images and images without a URL are dropped, and the flow Id is cast to long? so it
        // can match ParentId. For example, flows 5 and 7 with images for ParentIds 5 and 9 give
        // only flow 5 a URL and start one load. A flow listed twice gets its URL set and loaded
        // twice.
        await Task.WhenAll(result.Response
            .Where(menuFlowImage => menuFlowImage?.ImageUrl != null)
            .Join(
                menuFlows,
                menuFlowImage => menuFlowImage.ParentId,
                menuFlow => (long?)menuFlow.Id,
                (menuFlowImage, menuFlow) => new { menuFlow, menuFlowImage })
            .ToList()
            .Select(item => 
            {
                item.menuFlow.Image.Url = item.menuFlowImage.ImageUrl;
                return LoadImageAsync(item.menuFlowImage.ImageUrl);
            }));
    }

    private async Task InternalGetUpsellImagesAsync(IEnumerable<SolbeLioUpsellProduct> upsells, CancellationToken cancellationToken)
    {
        // Ids come from each wrapped NorratecUpsellProduct and are sent together in a single
        // request.
        var productIds = upsells.Select(upsell => upsell.NorratecUpsellProduct.ProductId).ToList();
        var result = await _imageService.GetProductsImagesAsync(productIds, cancellationToken);

        if (!result.IsSuccess || cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Entries that are null or lack ParentId or ImageUrl are filtered out. ToDictionary throws
        // if two of the remaining entries share a ParentId.
        var imageMap = result.Response
            .Where(result => result != null)
            .Where(result => result!.ParentId is not null && result.ImageUrl != null)
            .ToDictionary(result => result.ParentId, result => result.ImageUrl);

        foreach (var upsell in upsells)
        {
            // An upsell whose product id has no image entry keeps whatever URL it already had.
            if (imageMap.TryGetValue(upsell.NorratecUpsellProduct.ProductId, out var imageUrl))
            {
                upsell.Image.Url = imageUrl;
            }
        }

        // Unlike most paths, loading is awaited here, so this method finishes only after every
        // returned URL has been requested from the cache.
        await LoadImagesAsync(result.Response.Select(result => result.ImageUrl));
    }

    private async Task InternalGetPromotionsImagesAsync(IEnumerable<SolbeLioPromotion> promotions, CancellationToken cancellationToken)
    {
        if (promotions.IsNullOrEmpty())
        {
            return;
        }

        var promotionsList = promotions.ToList();
        // List and details images are requested in a single call. The result is a plain sequence,
        // so the code below only checks whether it is empty.
        var result = await _imageService.GetPromotionImagesAsync(promotionsList.Select(promotion => promotion.Id), cancellationToken,
            new List<ImageTypeModel>
            {
                new(ImageType.ForList),
                new(ImageType.ForDetails)
            });

        if (cancellationToken.IsCancellationRequested || !result.Any())
        {
            return;
        }

        foreach (var image in result.Where(promotionImage => promotionImage?.Image != null))
        {
            // First throws if an image's PromotionId matches no promotion in the list.
            var promotion = promotionsList.First(promotion => promotion.Id == image.PromotionId);

            // The image Type picks which slot receives the URL. Any type other than the two
            // requested throws ArgumentOutOfRangeException and stops the loop.
            switch (image.Type)
            {
                case ImageType.ForList:
                    promotion.ListImage.Url = image.Image;
                    break;
                case ImageType.ForDetails:
                    promotion.DetailsImage.Url = image.Image;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(image.Type), image.Type,
                        $"{image.Type} is not supported.");
            }
        }

        // Starts only after every URL has been written, so the background loader sees the final
        // ListImage and DetailsImage values.
        _asyncHelper.FireTaskAndForget(() => LoadPromotionImagesAsync(promotionsList, cancellationToken));
    }

    private async Task InternalGetLoyaltyProgramsImagesAsync(IEnumerable<SolbeLioLoyaltyProgram> loyaltyPrograms, CancellationToken cancellationToken)
    {
        var programs = loyaltyPrograms.ToList();
        // An empty list returns before any request is made.
        if (programs.IsNullOrEmpty())
        {
            return;
        }

        var result = await _imageService.GetLoyaltyProgramsImagesAsync(programs.Select(program => program.Id), cancellationToken);

        if (!result.IsSuccess || cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Images whose ParentId matches no program are skipped. No cache loading is started for
        // loyalty program images.
        foreach (var image in result.Response.Where(imageUrl => imageUrl != null))
        {
            var program = programs.Find(program => program.Id == image!.ParentId);
            if (program is not null)
            {
                program.Image.Url = image!.ImageUrl;
            }
        }
    }

    private async Task InternalGetProductImagesAsync(SolbeLioProduct product, CancellationToken cancellationToken)
    {
        if (product is null)
        {
            return;
        }

        // Only SolbeLioSizingOption entries are kept. A null SizingOptions becomes an empty list,
        // and the sizing-option fetch returns straight away on an empty list.
        var sizingOptions = product.SizingOptions?.OfType<SolbeLioSizingOption>().ToList()
                            ?? new List<SolbeLioSizingOption>();

        var productIngredients = GetProductIngredientsWithoutImages(product);

        // Ingredient and sizing-option lookups run at the same time. Each one writes its URLs
        // itself and starts its own background cache load.
        await Task.WhenAll(
            GetProductIngredientsImagesAsync(productIngredients, cancellationToken),
            GetProductSizingOptionsImagesAsync(sizingOptions, cancellationToken));
    }

    private async Task InternalGetProductsImagesAsync(IEnumerable<SolbeLioProduct> products, CancellationToken cancellationToken)
    {
        if (products.IsNullOrEmpty())
        {
            return;
        }

        var productsList = products.ToList();
        // Ingredients from all products are pooled so that one batched request covers them.
        // Duplicate ingredient ids are removed later, when the ids are built.
        var ingredients = productsList.SelectMany(GetProductIngredientsWithoutImages).ToList();
        // A product with null SizingOptions adds nothing instead of failing the SelectMany.
        var sizingOptions = productsList.SelectMany(product => product.SizingOptions?.OfType<SolbeLioSizingOption>() ?? Enumerable.Empty<SolbeLioSizingOption>()).ToList();

        await Task.WhenAll(
            GetProductIngredientsImagesAsync(ingredients, cancellationToken),
            GetProductSizingOptionsImagesAsync(sizingOptions, cancellationToken));
    }

    private async Task InternalGetMenuFlowImagesAsync(SolbeLioMenuFlow menuFlow, CancellationToken cancellationToken)
    {
        if (menuFlow == null)
        {
            return;
        }

        // The flow's own image is fetched only while it has no URL yet, and that fetch runs in the
        // background, so this method awaits only the product images.
        if (menuFlow.Image.Url == null)
        {
            _asyncHelper.FireTaskAndForget(() => GetMenuFlowImageAsync(menuFlow, cancellationToken));
        }

        await InternalHandleProductsImagesAsync(menuFlow, cancellationToken);
    }

    private async Task InternalHandleProductsImagesAsync(SolbeLioMenuFlow menuFlow, CancellationToken cancellationToken)
    {
        if (menuFlow.Pages.IsNullOrEmpty())
        {
            return;
        }

        // Products from every page are flattened into one list. If pages A and B both list product
        // 12, id 12 is requested once but both product objects can receive the URL.
        var pagesProducts = menuFlow.Pages.SelectMany(page => page.AvailableProducts).ToList();
        var productIds = pagesProducts.Select(menuFlowProduct => menuFlowProduct.Id).Distinct().ToList();

        var result = await _imageService.GetProductsImagesAsync(productIds, cancellationToken);

        if (cancellationToken.IsCancellationRequested || !result.IsSuccess)
        {
            return;
        }

        var imagesToPreLoad = new List<Uri>();
        foreach (var imageModel in result.Response.Where(image => image.ImageUrl != null))
        {
            // Only products of type SolbeLioMenuFlowProduct get a link. The link is still queued
            // for preloading even when no product matches.
            foreach (var product in pagesProducts.OfType<SolbeLioMenuFlowProduct>()
                .Where(product => product.Id == imageModel!.ParentId))
            {
                product.Image.Url = imageModel!.ImageUrl;
            }
            // Each URL is queued once per returned image, whether or not any product matched it.
            imagesToPreLoad.Add(imageModel!.ImageUrl);
        }
        // The preload runs in the background after every matching product already has its URL.
        _asyncHelper.FireTaskAndForget(async () => await LoadImagesAsync(imagesToPreLoad));
    }

    private async Task InternalGetMenuFlowsImagesAsync(IEnumerable<SolbeLioMenuFlow> menuFlows, CancellationToken cancellationToken)
    {
        if (menuFlows.IsNullOrEmpty())
        {
            return;
        }

        // Flow images load in the background while all product-image requests, one per flow, are
        // awaited together.
        _asyncHelper.FireTaskAndForget(() => GetMenuFlowsImageAsync(menuFlows, cancellationToken));
        await Task.WhenAll(menuFlows.Select(menuFlow => InternalHandleProductsImagesAsync(menuFlow, cancellationToken)));
    }

    private async Task InternalGetIntroductionPagesImagesAsync(IEnumerable<SolbeLioIntroductionPage> introductionPages, CancellationToken cancellationToken)
    {
        if (introductionPages.IsNullOrEmpty())
        {
            return;
        }

        // Each introduction page gets its own request, and all of them run concurrently.
        await Task.WhenAll(introductionPages.ToList()
            .Select(introductionPage => GetIntroductionPageImageAsync(introductionPage, cancellationToken)));
    }

    private async Task GetIntroductionPageImageAsync(
        SolbeLioIntroductionPage introductionPage,
        CancellationToken cancellationToken)
    {
        if (introductionPage == null)
        {
            return;
        }

        var result = await _imageService
            .GetIntroductionPageImagesAsync(introductionPage.Id, cancellationToken);

        // A page with no returned items keeps its current ImageSource.
        if (cancellationToken.IsCancellationRequested || !result.IsSuccess || result.Response.Items.IsNullOrEmpty())
        {
            return;
        }

        // Only the first URL in Items is used, even when several come back.
        introductionPage.ImageSource.Url = result.Response.Items.First();
        await LoadImageAsync(introductionPage.ImageSource.Url);
    }

    private async Task GetProductSizingOptionsImagesAsync(
        ICollection<SolbeLioSizingOption> sizingOptions,
        CancellationToken cancellationToken)
    {
        if (sizingOptions.IsNullOrEmpty())
        {
            return;
        }

        // These ids are not de-duplicated, so sizing options that share a ProductId send that id
        // more than once.
        var productIds = sizingOptions.Select(sizingOption => sizingOption.ProductId).ToList();
        var result = await _imageService.GetProductsImagesAsync(productIds, cancellationToken);
        if (cancellationToken.IsCancellationRequested || !result.IsSuccess)
        {
            return;
        }

        var imagesToPreLoad = new List<Uri>();
        foreach (var image in result.Response
            .Where(ingredientImage => ingredientImage.ImageUrl != null))
        {
            // First throws if a returned ParentId matches no sizing option. When two options share
            // a ProductId, only the first of them gets the URL.
            sizingOptions
                .First(sizingOption => sizingOption.ProductId == image.ParentId).Image.Url = image.ImageUrl;
            imagesToPreLoad.Add(image!.ImageUrl);
        }

        // Cache loading runs in the background once all the URLs have been written.
        _asyncHelper.FireTaskAndForget(() => LoadImagesAsync(imagesToPreLoad));
    }

    private async Task GetProductIngredientsImagesAsync(
        ICollection<ISolbeLioIngredient> ingredients,
        CancellationToken cancellationToken)
    {
        if (ingredients.IsNullOrEmpty())
        {
            return;
        }

        // Distinct keeps the batched request free of repeated ids, even when several ingredients
        // point at the same product.
        var ingredientIds = ingredients.Select(ingredient => ingredient.IngredientProductId).Distinct().ToList();
        var batchedImages = await _imageService.GetProductsImagesBatchedAsync(ingredientIds, cancellationToken);

        if (cancellationToken.IsCancellationRequested || !batchedImages.Any())
        {
            return;
        }

        // This query is deferred, so the Url assignments in Select run only when the sequence is
        // enumerated inside LoadImagesAsync on the background task. They may not have happened yet
        // when this method returns. Every ingredient that shares a product id receives the URL,
        // and that URL is listed once per ingredient.
        var imagesToPreLoad = batchedImages
            .Where(image => image.ImageUrl != null)
            .Join(
                ingredients,
                image => image.ProductId,
                ingredient => ingredient.IngredientProductId,
                (image, ingredient) => new { image.ImageUrl, IngredientImage = ingredient.Image })
            .Select(tuple =>
            {
                tuple.IngredientImage.Url = tuple.ImageUrl;
                return tuple.ImageUrl;
            });

        _asyncHelper.FireTaskAndForget(() => LoadImagesAsync(imagesToPreLoad));
    }

    private async Task LoadPromotionImagesAsync(IReadOnlyCollection<SolbeLioPromotion> promotions, CancellationToken cancellationToken)
    {
        // List images load first, as a group. If cancellation is requested between the two groups,
        // the details images are skipped.
        await Task.WhenAll(promotions.Where(promotion => promotion.ListImage.Url != null)
                .Select(promotion => LoadImageAsync(promotion.ListImage.Url)));

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        await Task.WhenAll(promotions.Where(promotion => promotion.DetailsImage.Url != null)
            .Select(promotion => LoadImageAsync(promotion.DetailsImage.Url)));
    }

    private async Task InternalGetOnlineMenuImagesAsync(IEnumerable<OnlineMenuModel> onlineMenus, CancellationToken cancellationToken)
    {
        if (onlineMenus.IsNullOrEmpty())
        {
            return;
        }

        var onlineMenusList = onlineMenus.ToList();

        // Pages are gathered from every menu, and categories from every page of every menu.
        var pages = onlineMenusList.SelectMany(onlineMenu => onlineMenu.Pages).ToList();

        var categories = onlineMenusList
            .SelectMany(onlineMenu => onlineMenu.Pages.SelectMany(page => page.Categories))
            .ToList();

        // Page and category images are written before any product request starts. Product images
        // are fetched only if the token is still not cancelled.
        await GetOnlineMenuPagesAndCategoriesImagesAsync(pages, categories, cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Page products and category products are fetched at the same time, with one request per
        // page and one per category.
        await Task.WhenAll(GetOnlineMenuPagesProductsImagesAsync(pages, cancellationToken),
            GetOnlineMenuCategoriesProductsImagesAsync(categories, cancellationToken));
    }

    private async Task GetOnlineMenuPagesAndCategoriesImagesAsync(
        ICollection<OnlineMenuPageModel> pages,
        ICollection<OnlineMenuCategoryModel> categories,
        CancellationToken cancellationToken)
    {
        var ids = pages.Select(page => page.Id).ToList();
        // Page and category ids go out in one list for the Default image type. The replies are
        // told apart only by looking up PageId among pages first, then among categories.
        ids.AddRange(categories.Select(category => category.Id));

        var images = await _imageService.GetOnlineMenuPageImagesAsync(ids, ImageType.Default, cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        var imagesToLoad = images
            .Where(pageImage => pageImage?.ImageUrl != null)
            .ToList();

        // Stops here when nothing usable came back, so no background load is started.
        if (!imagesToLoad.Any())
        {
            return;
        }

        foreach (var pageImage in imagesToLoad)
        {
            // When a page and a category share an Id, only the page gets the URL.
            var page = pages.FirstOrDefault(page => page.Id == pageImage.PageId);
            if (page is not null)
            {
                page.Image.Url = pageImage.ImageUrl;
            }
            else
            {
                var category = categories.FirstOrDefault(category => category.Id == pageImage.PageId);
                if (category is not null)
                {
                    category.Image.Url = pageImage.ImageUrl;
                }
            }
        }

        // The load list is built from the models themselves, so URLs that were already set before
        // this call are loaded as well, not only the new ones.
        var imagesToLoadUri = pages
            .Where(page => page.Image.Url != null)
            .Select(page => page.Image.Url)
            .ToList();

        imagesToLoadUri.AddRange(categories
            .Where(category => category.Image.Url != null)
            .Select(category => category.Image.Url));

        _asyncHelper.FireTaskAndForget(() => LoadImagesAsync(imagesToLoadUri));
    }

    private async Task GetOnlineMenuPagesProductsImagesAsync(IEnumerable<OnlineMenuPageModel> pages, CancellationToken cancellationToken)
    {
        // ToList starts every page request before WhenAll waits on them.
        await Task.WhenAll(pages.Select(page => GetOnlineMenuPageProductsImagesAsync(page, cancellationToken)).ToList());
    }

    private async Task GetOnlineMenuPageProductsImagesAsync(OnlineMenuPageModel page, CancellationToken cancellationToken)
    {
        var result = await _imageService.GetOnlineMenuPageProductsImagesAsync(page.Id, cancellationToken);

        if (cancellationToken.IsCancellationRequested || !result.IsSuccess)
        {
            return;
        }

        // Returned items with no matching MenuItemId on the page are skipped. No cache loading is
        // started for menu item images.
        foreach (var imageUrlModel in result.Response.Items
            .Where(item => item.ImageUrl != null))
        {
            var item = page.Items
                .FirstOrDefault(item => item.MenuItemId == imageUrlModel.ParentId);

            if (item is not null)
            {
                item.Image.Url = imageUrlModel.ImageUrl;
            }
        }
    }

    private async Task GetOnlineMenuCategoriesProductsImagesAsync(IEnumerable<OnlineMenuCategoryModel> categories, CancellationToken cancellationToken)
    {
        await Task.WhenAll(categories.Select(category => GetOnlineMenuCategoryProductsImagesAsync(category, cancellationToken)).ToList());
    }

    private async Task GetOnlineMenuCategoryProductsImagesAsync(OnlineMenuCategoryModel category, CancellationToken cancellationToken)
    {
        // Categories use the same page-products endpoint as pages, keyed by the category's Id.
        var result = await _imageService.GetOnlineMenuPageProductsImagesAsync(category.Id, cancellationToken);

        if (cancellationToken.IsCancellationRequested || !result.IsSuccess)
        {
            return;
        }

        foreach (var imageUrlModel in result.Response.Items
            .Where(item => item.ImageUrl != null))
        {
            var item = category.Items
                .FirstOrDefault(item => item.MenuItemId == imageUrlModel.ParentId);

            if (item is not null)
            {
                item.Image.Url = imageUrlModel.ImageUrl;
            }
        }
    }

    /// <summary>
    /// Only sections shown as tiles with pictures, in one or more rows, contribute ingredients. The extras section
    /// adds its ingredients only under the same display styles.
    /// </summary>
    private static ICollection<ISolbeLioIngredient> GetProductIngredientsWithoutImages(SolbeLioProduct product)
    {
        // Sections that are not SolbeLioProductSection are skipped, and so are ingredients that do
        // not implement ISolbeLioIngredient.
        var productIngredients = product.Sections
            .OfType<SolbeLioProductSection>()
            .Where(section => section.DisplayStyle is DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows or DisplayGroupDisplayStyle.NarrowTilesWithPicSingleRow)
            .SelectMany(section => section.Ingredients)
            .OfType<ISolbeLioIngredient>()
            .ToList();

        // The cast gives null when Extras is not a SolbeLioProductExtraSection, so the extras are
        // skipped.
        var displayStyle = (product.Extras as SolbeLioProductExtraSection)?.DisplayStyle;
        if (displayStyle is DisplayGroupDisplayStyle.NarrowTilesWithPicMultipleRows or DisplayGroupDisplayStyle.NarrowTilesWithPicSingleRow)
        {
            productIngredients.AddRange(product.Extras!.Ingredients!.OfType<ISolbeLioIngredient>());
        }

        return productIngredients;
    }

    private async Task LoadImagesAsync(IEnumerable<Uri?> urls)
    {
        // An empty or null sequence returns at once, without touching the cache.
        if (urls.IsNullOrEmpty())
        {
            return;
        }

        // Each URL is requested from the cache concurrently, and the method completes once all of
        // those requests have finished.
        await Task.WhenAll(urls.ToList()
            .Select(LoadImageAsync));
    }

    private async Task LoadImageAsync(Uri? uri)
    {
        // Whatever GetImageAsync returns is not used here; the call is made only so the cache
        // fetches the URL.
        await _imageCacheService.GetImageAsync(uri);
    }
}
