/*
 * Declares image operations that return results in three shapes. Some return Tasks of
 * ServiceResult, as in IImageApiService. Others return Tasks of plain collections of image models
 * such as LocationImage and ProductImage, and the rest return IObservable streams of those same
 * models. Several subjects come as a Task and IObservable pair with identical parameters, so a
 * caller can either await the whole result or subscribe to items. Unlike IImageApiService, it has
 * no request-info methods, and it adds multi-promotion and batched product calls. Width and height
 * are nullable and optional throughout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces.Models;

namespace ApiService.Interfaces
{
    public interface IImageService
    {
        Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(
            int voucherId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetLoyaltyProgramsImagesAsync(
            IEnumerable<long> programIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(
            int pageId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(
            long memberId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null,
            BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.Code128);

        Task<ServiceResult<Uri>> GetLocationImageAsync(
            int locationId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Returns LocationImage items without a ServiceResult wrapper. GetLocationsImageObservable
        /// takes the same parameters and streams the same type.
        /// </summary>
        Task<IEnumerable<LocationImage>> GetLocationsImageAsync(
            IEnumerable<int> locationIds,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        IObservable<LocationImage> GetLocationsImageObservable(
            IEnumerable<int> locationIds,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(
            int productId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Observable form for one online menu product; it yields OnlineMenuItemImage rather than
        /// the Uri returned by GetOnlineMenuProductDetailedImageAsync.
        /// </summary>
        IObservable<OnlineMenuItemImage> GetOnlineMenuProductDetailedImage(
            int productId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        Task<ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(
            int pageId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(
            long productId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Streams PromotionImage for one promotion. GetPromotionImageAsync takes identical
        /// parameters and returns a single PromotionImage.
        /// </summary>
        IObservable<PromotionImage> GetPromotionImage(
            int promotionId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.AppPromotion,
            int? width = null,
            int? height = null);

        Task<PromotionImage> GetPromotionImageAsync(
            int promotionId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.AppPromotion,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Multi-promotion calls take an optional sequence of ImageTypeModel in place of a single
        /// ImageType, width and height. The sequence defaults to null when the caller gives no
        /// types.
        /// </summary>
        IObservable<PromotionImage> GetPromotionImages(
            IEnumerable<int> promotionIds,
            CancellationToken cancellationToken,
            IEnumerable<ImageTypeModel>? imageTypes = null);

        /// <summary>
        /// Task counterpart of GetPromotionImages; it collects the PromotionImage items into an
        /// IList.
        /// </summary>
        Task<IList<PromotionImage>> GetPromotionImagesAsync(
            IEnumerable<int> promotionIds,
            CancellationToken cancellationToken,
            IEnumerable<ImageTypeModel>? imageTypes = null);

        Task<ServiceResult<Uri>> GetProductImageAsync(
            long productId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Takes an IList of ids, whereas the other product-list methods here, and
        /// GetProductsImagesAsync in IImageApiService, take an IEnumerable.
        /// </summary>
        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(
            IList<long> productsIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        IObservable<ProductImage> GetProductsImages(
            IEnumerable<long> productsIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Returns a read-only collection of ProductImage, the same item type that
        /// GetProductsImages streams, instead of ServiceResult-wrapped ImageUrlModel items.
        /// </summary>
        Task<IReadOnlyCollection<ProductImage>> GetProductsImagesBatchedAsync(
            IEnumerable<long> productsIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(
            IEnumerable<long> productId,
            long menuFlowId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(
            long menuFlowId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetMenuFlowsImagesAsync(
            IEnumerable<long> menuFlowIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        /// <summary>
        /// pageId is a sequence of int ids. imageType is required and precedes the token, and
        /// GetOnlineMenuPageImages mirrors this call as a stream.
        /// </summary>
        Task<IReadOnlyCollection<OnlineMenuPageImage>> GetOnlineMenuPageImagesAsync(
            IEnumerable<int> pageId,
            ImageType imageType,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        IObservable<OnlineMenuPageImage> GetOnlineMenuPageImages(
            IEnumerable<int> pageId,
            ImageType imageType,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(
            IEnumerable<int> orderTypes,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Same shape as the dietary tag method in IImageApiService, except that the parameter is
        /// named dietaryTagIds.
        /// </summary>
        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(
            IEnumerable<long> dietaryTagIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);
    }
}
