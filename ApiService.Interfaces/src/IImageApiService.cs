/*
 * Declares image URL operations as matched pairs. Each GetXxxRequestInfo method returns a
 * GetRequestInfo typed with a payload, and the GetXxxAsync method for the same subject returns a
 * Task of ServiceResult around a payload. In most pairs the two payload types are identical; the
 * product-list and single-menu-flow pairs differ. Most single-id methods resolve to one Uri, while
 * methods taking id sequences resolve to ImageUrlModel or InteractImageUrlModel items. Every
 * method accepts nullable width and height, and several take an ImageType whose default depends on
 * the subject.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;

namespace ApiService.Interfaces
{
    public interface IImageApiService
    {
        /// <summary>
        /// Voucher ids are int. Width and height stay null unless the caller passes them, here and
        /// in every other sizing method of the interface.
        /// </summary>
        GetRequestInfo<Uri> GetMobileVoucherImageRequestInfo(int voucherId, int? width = null, int? height = null);

        /// <summary>
        /// Yields a paginated list of plain Uri values for one page id, not ImageUrlModel items.
        /// </summary>
        GetRequestInfo<PaginatedList<Uri>> GetIntroductionPageImagesRequestInfo(
            int pageId,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Member ids are long. The symbology defaults to Code128, so callers get that barcode
        /// format unless they pass another BarcodeImageSymbology.
        /// </summary>
        GetRequestInfo<Uri> GetMemberCardBarcodeUrlRequestInfo(
            long memberId,
            int? width = null,
            int? height = null,
            BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.Code128);

        /// <summary>
        /// ImageType defaults to Photo here and in the location-list, online menu product and
        /// member free product request-info methods.
        /// </summary>
        GetRequestInfo<Uri> GetLocationImageRequestInfo(
            int locationId,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Multi-location form of GetLocationImageRequestInfo: takes a sequence of int ids and is
        /// typed with ImageUrlModel items instead of a single Uri.
        /// </summary>
        GetRequestInfo<IEnumerable<ImageUrlModel>> GetLocationsImageRequestInfo(
            IEnumerable<int> locationIds,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        /// <summary>
        /// The product id is int here, whereas GetProductImageRequestInfo and
        /// GetMemberFreeProductImageRequestInfo take long product ids.
        /// </summary>
        GetRequestInfo<Uri> GetOnlineMenuProductDetailedImageRequestInfo(
            int productId,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        GetRequestInfo<PaginatedList<ImageUrlModel>> GetOnlineMenuPageProductsImagesRequestInfo(
            int pageId,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Every parameter is required, so callers must pass imageType, width and height
        /// explicitly, even when passing null.
        /// </summary>
        GetRequestInfo<IEnumerable<ImageUrlModel>> GetPagesImagesRequestInfo(
            IEnumerable<int> pageIds,
            ImageType imageType,
            int? width,
            int? height);

        /// <summary>
        /// Width and height have no defaults here, while GetLoyaltyProgramsImagesAsync gives both a
        /// null default.
        /// </summary>
        GetRequestInfo<IEnumerable<ImageUrlModel>> GetLoyaltyProgramsImagesRequestInfo(
            IEnumerable<long> programIds,
            int? width,
            int? height);

        GetRequestInfo<Uri> GetMemberFreeProductImageRequestInfo(
            long productId,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Together with GetPromotionImageAsync, these are the only methods whose ImageType
        /// defaults to AppPromotion rather than Photo.
        /// </summary>
        GetRequestInfo<Uri> GetPromotionImageRequestInfo(
            int promotionId,
            ImageType imageType = ImageType.AppPromotion,
            int? width = null,
            int? height = null);

        GetRequestInfo<Uri> GetProductImageRequestInfo(
            long productId,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Typed as a PaginatedList of ImageUrlModel, while GetProductsImagesAsync wraps a plain
        /// IEnumerable of the same model.
        /// </summary>
        GetRequestInfo<PaginatedList<ImageUrlModel>> GetProductsImagesRequestInfo(
            IEnumerable<long> productsIds,
            int? width = null,
            int? height = null);

        /// <summary>
        /// productId is a sequence of long ids, all combined with one menuFlowId. Results are
        /// InteractImageUrlModel items.
        /// </summary>
        GetRequestInfo<IEnumerable<InteractImageUrlModel>> GetInteractImageRequestInfo(
            IEnumerable<long> productId,
            long menuFlowId,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Typed as a PaginatedList of ImageUrlModel for one menu flow, whereas
        /// GetMenuFlowImageAsync resolves to a single ImageUrlModel.
        /// </summary>
        GetRequestInfo<PaginatedList<ImageUrlModel>> GetMenuFlowImageRequestInfo(
            long menuFlowId,
            int? width = null,
            int? height = null);

        GetRequestInfo<IEnumerable<ImageUrlModel>> GetMenuFlowsImagesRequestInfo(
            IEnumerable<long> menuFlowIds,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Order types are passed as int values rather than as an enum.
        /// </summary>
        GetRequestInfo<IEnumerable<ImageUrlModel>> GetOrderTypeImagesRequestInfo(
            IEnumerable<int> orderTypes,
            int? width = null,
            int? height = null);

        GetRequestInfo<IEnumerable<ImageUrlModel>> GetDietaryTagsImagesRequestInfo(
            IEnumerable<long> dietaryTagsIds,
            int? width = null,
            int? height = null);

        /// <summary>
        /// Async methods put the CancellationToken second so the optional type and size arguments
        /// can trail it. The two async methods whose parameters are all required put it last
        /// instead.
        /// </summary>
        Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(
            int voucherId,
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
        /// The token comes last here, and imageType, width and height are required, unlike the
        /// defaults on GetLocationsImageRequestInfo.
        /// </summary>
        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetLocationsImageAsync(
            IEnumerable<int> locationIds,
            ImageType imageType,
            int? width,
            int? height,
            CancellationToken cancellationToken);

        Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(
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

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetLoyaltyProgramsImagesAsync(
            IEnumerable<long> programIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetPagesImagesAsync(
            IEnumerable<int> pageIds,
            ImageType imageType,
            int? width,
            int? height,
            CancellationToken cancellationToken);

        Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(
            long productId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Photo,
            int? width = null,
            int? height = null);

        Task<ServiceResult<Uri>> GetPromotionImageAsync(
            int promotionId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.AppPromotion,
            int? width = null,
            int? height = null);

        Task<ServiceResult<Uri>> GetProductImageAsync(
            long productId,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(
            IEnumerable<long> productsIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        /// <summary>
        /// The token sits third, after both the id sequence and menuFlowId.
        /// </summary>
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

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(
            IEnumerable<int> orderTypes,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(
            IEnumerable<long> dietaryTagsIds,
            CancellationToken cancellationToken,
            int? width = null,
            int? height = null);
    }
}
