/*
 * Exposes image lookups for vouchers, loyalty programs, locations, promotions, products, menu
 * pages, menu flows and dietary tags behind IImageService. Most methods forward their arguments
 * unchanged to IImageApiService and return its ServiceResult as is. Methods that stream results as
 * an observable, or return bare image objects for several ids, are handled by the injected
 * assignment objects instead. Online menu item detailed images use a shared subject: the async
 * method publishes each successful result into it, and the observable method starts that async
 * call without awaiting it and returns the subject filtered to the requested product id.
 */
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace ApiService.Services
{
    public class ImageService:IImageService
    {
        /// <summary>
        /// Used only by GetOnlineMenuProductDetailedImage, to start the detailed-image fetch in the
        /// background so that the method can return the observable at once.
        /// </summary>
        private readonly IAsyncHelper _asyncHelper;
        private readonly PromotionImageAssignment _promotionImageAssignment;
        /// <summary>
        /// Shared by every call on this instance. Each successful detailed-image fetch publishes
        /// here, whichever method started it, so one stream carries images for all products and
        /// readers must filter by MenuItemId.
        /// </summary>
        private readonly OnlineMenuItemImageSubject _onlineMenuItemImageSubject;
        /// <summary>
        /// The backing client for every method that returns a ServiceResult; this class adds no
        /// caching, retries or validation around it.
        /// </summary>
        private readonly IImageApiService _imageApiService;
        private readonly LocationImageAssignment _locationImageAssignment;
        private readonly ProductImageAssignment _productImageAssignment;
        private readonly OnlineMenuPageImageAssignment _menuPageImageAssignment;

        /// <summary>
        /// Dependencies are stored as given with no null checks, so a missing dependency surfaces
        /// only when a method that uses it runs.
        /// </summary>
        public ImageService(IImageApiService imageApiService,
                            LocationImageAssignment locationImageAssignment,
                            IAsyncHelper asyncHelper,
                            PromotionImageAssignment promotionImageAssignment,
                            ProductImageAssignment productImageAssignment,
                            OnlineMenuItemImageSubject onlineMenuItemImageSubject,
                            OnlineMenuPageImageAssignment menuPageImageAssignment)
        {
            _imageApiService = imageApiService;
            _locationImageAssignment = locationImageAssignment;
            _asyncHelper = asyncHelper;
            _promotionImageAssignment = promotionImageAssignment;
            _productImageAssignment = productImageAssignment;
            _onlineMenuItemImageSubject = onlineMenuItemImageSubject;
            _menuPageImageAssignment = menuPageImageAssignment;
        }

        /// <summary>
        /// A null width or height is passed through as null; how it is handled is left to the API
        /// service.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetMobileVoucherImageAsync(voucherId, cancellationToken, width, height);
        }

        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetLoyaltyProgramsImagesAsync(IEnumerable<long> programIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetLoyaltyProgramsImagesAsync(programIds, cancellationToken, width, height);
        }

        public async Task<ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetIntroductionPageImagesAsync(pageId, cancellationToken, width, height);
        }

        /// <summary>
        /// barcodeSymbology defaults to the enum's default value, which is forwarded like any other
        /// value.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId,
                                                                            CancellationToken cancellationToken,
                                                                            int? width = null,
                                                                            int? height = null,
                                                                            BarcodeImageSymbology barcodeSymbology = default)
        {
            return await _imageApiService.GetMemberCardBarcodeUrlAsync(memberId, cancellationToken, width, height, barcodeSymbology);
        }

        public async Task<ServiceResult<Uri>> GetLocationImageAsync(int locationId, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            return await _imageApiService.GetLocationImageAsync(locationId, cancellationToken, imageType, width, height);
        }

        /// <summary>
        /// Streams images for the given ids through the location assignment. GetLocationsImageAsync
        /// below returns the same data as one awaited collection, for callers that want the whole
        /// set at once.
        /// </summary>
        public IObservable<LocationImage> GetLocationsImageObservable(IEnumerable<int> locationIds, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            return _locationImageAssignment.GetLocationsImage(locationIds, cancellationToken, imageType, width, height);
        }

        public async Task<IEnumerable<LocationImage>> GetLocationsImageAsync(IEnumerable<int> locationIds, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            return await _locationImageAssignment.GetLocationsImageAsync(locationIds, cancellationToken, imageType, width, height);
        }

        /// <summary>
        /// Returns an observable for a single product while the fetch runs in the background. A
        /// failed fetch publishes nothing, so the returned stream stays silent for that request
        /// rather than raising an error. This code never completes the stream.
        /// </summary>
        public IObservable<OnlineMenuItemImage> GetOnlineMenuProductDetailedImage(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            // The task is not awaited, so this method returns before the API call finishes. The
            // ServiceResult it produces is discarded, and failures are seen only as the absence of
            // an emission.
            _asyncHelper.FireTaskAndForget(async () =>
                       {
                           await GetOnlineMenuProductDetailedImageAsync(productId, cancellationToken, imageType, width, height);
                       });

            // Filters the shared subject by id. For example, a caller asking for product 7
            // receives images pushed for product 7 by this or any other call, and ignores those
            // pushed for product 12.
            return _onlineMenuItemImageSubject.Where(x => x.MenuItemId == productId);
        }

        public async Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            // Direct callers of this method also feed the shared subject, so observable
            // subscribers for the same product can receive images from fetches they did not start.
            var result = await _imageApiService.GetOnlineMenuProductDetailedImageAsync(productId, cancellationToken, imageType, width, height);

            // Only a successful result is published, with its Response as the image URL. A failed
            // result is still returned below, so direct callers can see its error.
            if (result.IsSuccess)
                _onlineMenuItemImageSubject.OnNext(new OnlineMenuItemImage(){ ImageUrl = result.Response,MenuItemId = productId });

            return result;
        }

        /// <summary>
        /// Returns a paginated list for one page id, unlike GetOnlineMenuPageImagesAsync, which
        /// takes many page ids and goes through the menu page assignment.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetOnlineMenuPageProductsImagesAsync(pageId, cancellationToken, width, height);
        }

        /// <summary>
        /// pageId is a sequence of page ids. imageType has no default here, unlike the location and
        /// promotion methods.
        /// </summary>
        public async Task<IReadOnlyCollection<OnlineMenuPageImage>> GetOnlineMenuPageImagesAsync(IEnumerable<int> pageId, ImageType imageType, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _menuPageImageAssignment.GetPagesImagesAsync(pageId, imageType, cancellationToken, width, height);
        }

        /// <summary>
        /// Streaming counterpart of GetOnlineMenuPageImagesAsync over the same assignment and the
        /// same arguments.
        /// </summary>
        public IObservable<OnlineMenuPageImage> GetOnlineMenuPageImages(IEnumerable<int> pageId, ImageType imageType, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return _menuPageImageAssignment.GetPagesImages(pageId, imageType, cancellationToken, width, height);
        }

        /// <summary>
        /// The default imageType is ForDetails, as for locations, and it is
        /// forwarded unchanged.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(long productId, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            return await _imageApiService.GetMemberFreeProductImageAsync(productId, cancellationToken, imageType, width, height);
        }

        /// <summary>
        /// Single-promotion observable from the promotion assignment; the awaited form below
        /// returns one PromotionImage with no ServiceResult wrapper.
        /// </summary>
        public IObservable<PromotionImage> GetPromotionImage(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            return _promotionImageAssignment.GetPromotionImage(promotionId, cancellationToken, imageType, width, height);
        }

        public async Task<PromotionImage> GetPromotionImageAsync(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.ForDetails, int? width = null, int? height = null)
        {
            return await _promotionImageAssignment.GetPromotionImageAsync(promotionId, cancellationToken, imageType, width, height);
        }

        /// <summary>
        /// imageTypes defaults to null and is forwarded unchanged; what null selects is left to the
        /// promotion assignment.
        /// </summary>
        public IObservable<PromotionImage> GetPromotionImages(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = null)
        {
            return _promotionImageAssignment.GetPromotionImages(promotionIds, cancellationToken, imageTypes);
        }

        /// <summary>
        /// Returns an IList of PromotionImage rather than a ServiceResult, so failures are not
        /// reported through a result object by this method.
        /// </summary>
        public async Task<IList<PromotionImage>> GetPromotionImagesAsync(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = null)
        {
            return await _promotionImageAssignment.GetPromotionImagesAsync(promotionIds,cancellationToken, imageTypes);
        }

        /// <summary>
        /// The product id is a long here, while promotion and location ids are ints.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetProductImageAsync(long productId, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetProductImageAsync(productId, cancellationToken, width, height);
        }

        /// <summary>
        /// Calls the API directly with the whole list and returns one ServiceResult for all ids,
        /// unlike the two product methods below, which go through the product assignment.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(IList<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetProductsImagesAsync(productsIds, cancellationToken, width, height);
        }

        /// <summary>
        /// Streams ProductImage items for any sequence of ids through the product assignment.
        /// </summary>
        public IObservable<ProductImage> GetProductsImages(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return _productImageAssignment.GetProductsImages(productsIds, cancellationToken, width, height);
        }

        /// <summary>
        /// Same assignment as GetProductsImages, awaited into a read-only collection of
        /// ProductImage with no ServiceResult wrapper.
        /// </summary>
        public async Task<IReadOnlyCollection<ProductImage>> GetProductsImagesBatchedAsync(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _productImageAssignment.GetProductsImagesAsync(productsIds, cancellationToken, width, height);
        }

        /// <summary>
        /// productId is a sequence of product ids, all looked up within the single menuFlowId;
        /// every result item is an InteractImageUrlModel.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(IEnumerable<long> productId, long menuFlowId,
                                                                                                    CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetInteractImageAsync(productId, menuFlowId, cancellationToken, width, height);
        }

        /// <summary>
        /// Single menu flow; GetMenuFlowsImagesAsync below covers several ids in one call.
        /// </summary>
        public async Task<ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetMenuFlowImageAsync(menuFlowId, cancellationToken, width, height);
        }

        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetMenuFlowsImagesAsync(IEnumerable<long> menuFlowIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetMenuFlowsImagesAsync(menuFlowIds, cancellationToken, width, height);
        }

        /// <summary>
        /// Order types are passed as plain ints.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(IEnumerable<int> orderTypes, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            return await _imageApiService.GetOrderTypeImagesAsync(orderTypes, cancellationToken, width, height);
        }

        /// <summary>
        /// Dietary tag ids are longs and are forwarded with the optional size unchanged.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(IEnumerable<long> dietaryTagIds, CancellationToken cancellationToken, int? width = null, int? height =
 null)
        {
            return await _imageApiService.GetDietaryTagsImagesAsync(dietaryTagIds, cancellationToken, width, height);
        }
    }
}
