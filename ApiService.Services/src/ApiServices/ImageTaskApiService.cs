/*
 * Builds GET requests for image URLs under an images endpoint and runs them through the request
 * handler inherited from TaskApiServiceBase. Each image kind has a pair of methods. A public
 * RequestInfo method composes the URL from BaseUrl, a route segment, an optional id and query
 * parameters. An Async method hands that request, with the caller's cancellation token, to
 * _requestHandler.ExecuteAsync. Single-item routes return a Uri, while batch routes put a
 * collection of ids in the query and return lists or pages of ImageUrlModel; two Async methods
 * reshape a page after awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Services.Base;

namespace ApiService.Services.ApiServices
{
    public class ImageTaskApiService : TaskApiServiceBase, IImageApiService
    {
        /// <summary>
        /// Segment that BaseUrl adds to the inherited base URL, so every route built in this class
        /// sits beneath it.
        /// </summary>
        private const string Images = "images";
        /// <summary>
        /// Query keys for the optional size used on every route; passing null for width or height
        /// leaves that key off the query, since Flurl's SetQueryParam drops null values.
        /// </summary>
        private const string Width = "width";
        private const string Height = "height";
        private const string ImageTypeParam = "imageType";
        /// <summary>
        /// Shared by the single-location route, which follows it with the id as a further segment,
        /// and the batch route, which sends ids in the query instead.
        /// </summary>
        private const string Location = "location";
        /// <summary>
        /// Shared the same way by the single-product route with an id segment and the batch route
        /// with ids in the query.
        /// </summary>
        private const string Products = "Products";

        /// <summary>
        /// Evaluated on every read, starting again from base.BaseUrl, so each RequestInfo method
        /// begins from the current base address plus the images segment.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(Images);

        /// <summary>
        /// Both dependencies go straight to the base class, which supplies the _requestHandler
        /// field that every Async method here uses.
        /// </summary>
        public ImageTaskApiService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        /// <summary>
        /// Building and running are split, so a caller can obtain the same request from
        /// GetMobileVoucherImageRequestInfo without sending it.
        /// </summary>
        public Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetMobileVoucherImageRequestInfo(voucherId, width, height), cancellationToken);
        }

        /// <summary>
        /// Example: voucherId 42, width 300 and height null give the base URL followed by
        /// /images/mobilevoucher/42?width=300, with no height key.
        /// </summary>
        public GetRequestInfo<Uri> GetMobileVoucherImageRequestInfo(int voucherId, int? width = default, int? height = default)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments("mobilevoucher", voucherId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Unlike the voucher route, the response here is a page of Uri values rather than a single
        /// Uri.
        /// </summary>
        public Task<ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(int pageId, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetIntroductionPageImagesRequestInfo(pageId, width, height), cancellationToken);
        }

        public GetRequestInfo<PaginatedList<Uri>> GetIntroductionPageImagesRequestInfo(int pageId, int? width = default, int? height = default)
        {
            return new GetRequestInfo<PaginatedList<Uri>>(BaseUrl
                .AppendPathSegments("introductionPage", pageId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Symbology defaults to DataBar and, as a non-nullable enum, is always sent; only width
        /// and height can be left out of the query.
        /// </summary>
        public Task<ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId, CancellationToken cancellationToken, int? width = default, int? height = default, BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.DataBar)
        {
            return _requestHandler.ExecuteAsync(GetMemberCardBarcodeUrlRequestInfo(memberId, width, height, barcodeSymbology), cancellationToken);
        }

        /// <summary>
        /// The member id is a long and becomes the segment after memberCardBarcodes;
        /// barcodeSymbology is set before the size keys.
        /// </summary>
        public GetRequestInfo<Uri> GetMemberCardBarcodeUrlRequestInfo(long memberId, int? width = default, int? height = default, BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.DataBar)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments("memberCardBarcodes", memberId)
                .SetQueryParam("barcodeSymbology", barcodeSymbology)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        public Task<ServiceResult<Uri>> GetLocationImageAsync(
            int locationId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetLocationImageRequestInfo(locationId, imageType, width, height), cancellationToken);
        }

        /// <summary>
        /// Example: locationId 7 with the defaults gives /images/location/7?imageType=Original,
        /// with no size keys because both are null.
        /// </summary>
        public GetRequestInfo<Uri> GetLocationImageRequestInfo(
            int locationId,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments(Location, locationId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Every parameter is required here and the token comes last, unlike the single-location
        /// call; the paired RequestInfo method still offers defaults.
        /// </summary>
        public Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetLocationsImageAsync(
            IEnumerable<int> locationIds,
            ImageType imageType,
            int? width,
            int? height,
            CancellationToken cancellationToken)
        {
            return _requestHandler.ExecuteAsync(GetLocationsImageRequestInfo(locationIds, imageType, width, height), cancellationToken);
        }

        /// <summary>
        /// The query key comes from nameof(locationIds), so renaming this parameter changes the key
        /// sent to the server; the path is the Location segment with no id after it.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetLocationsImageRequestInfo(
            IEnumerable<int> locationIds,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<IEnumerable<ImageUrlModel>>(BaseUrl
                .AppendPathSegments(Location)
                .SetCollectionQueryParam(nameof(locationIds), locationIds)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Product ids on this route are int, unlike the long ids used by the product and member
        /// free product routes.
        /// </summary>
        public Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(
            int productId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetOnlineMenuProductDetailedImageRequestInfo(productId, imageType, width, height), cancellationToken);
        }

        /// <summary>
        /// Gives /images/onlineMenuProducts/{productId} with imageType always present and the size
        /// keys only when given.
        /// </summary>
        public GetRequestInfo<Uri> GetOnlineMenuProductDetailedImageRequestInfo(
            int productId,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments("onlineMenuProducts", productId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Returns a page of ImageUrlModel for one page id; no image type is sent on this route.
        /// </summary>
        public Task<ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(
            int pageId,
            CancellationToken cancellationToken,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetOnlineMenuPageProductsImagesRequestInfo(pageId, width, height), cancellationToken);
        }

        public GetRequestInfo<PaginatedList<ImageUrlModel>> GetOnlineMenuPageProductsImagesRequestInfo(
            int pageId,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<PaginatedList<ImageUrlModel>>(BaseUrl
                .AppendPathSegments("onlineMenuPageProducts", pageId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Width and height default to null only here; the paired RequestInfo method requires both,
        /// so direct callers must pass null themselves to omit them.
        /// </summary>
        public Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetLoyaltyProgramsImagesAsync(
            IEnumerable<long> programIds,
            CancellationToken cancellationToken,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetLoyaltyProgramsImagesRequestInfo(programIds, width, height), cancellationToken);
        }

        /// <summary>
        /// Ids go under the programIds key of the project's SetCollectionQueryParam extension on
        /// the loyaltyPrograms segment.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetLoyaltyProgramsImagesRequestInfo(
            IEnumerable<long> programIds,
            int? width,
            int? height)
        {
            return new GetRequestInfo<IEnumerable<ImageUrlModel>>(
                BaseUrl
                    .AppendPathSegments("loyaltyPrograms")
                    .SetCollectionQueryParam("programIds", programIds)
                    .SetQueryParam(Width, width)
                    .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Like GetLocationsImageAsync, all parameters are required and the cancellation token is
        /// last.
        /// </summary>
        public Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetPagesImagesAsync(
            IEnumerable<int> pageIds,
            ImageType imageType,
            int? width,
            int? height,
            CancellationToken cancellationToken)
        {
            return _requestHandler.ExecuteAsync(GetPagesImagesRequestInfo(pageIds, imageType, width, height), cancellationToken);
        }

        /// <summary>
        /// Ids are sent under the singular key pageId on the onlineMenuPage segment, and imageType
        /// has no default in this method.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetPagesImagesRequestInfo(
            IEnumerable<int> pageIds,
            ImageType imageType,
            int? width,
            int? height)
        {
            return new GetRequestInfo<IEnumerable<ImageUrlModel>>(
                BaseUrl
                    .AppendPathSegment("onlineMenuPage")
                    .SetCollectionQueryParam("pageId", pageIds)
                    .SetQueryParam(ImageTypeParam, imageType)
                    .SetQueryParam(Width, width)
                    .SetQueryParam(Height, height));
        }

        public Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(
            long productId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetMemberFreeProductImageRequestInfo(productId, imageType, width, height), cancellationToken);
        }

        /// <summary>
        /// The product id is a long here and follows the memberFreeProducts segment; imageType
        /// defaults to Original.
        /// </summary>
        public GetRequestInfo<Uri> GetMemberFreeProductImageRequestInfo(
            long productId,
            ImageType imageType = ImageType.Original,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments("memberFreeProducts", productId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Defaults to ImageType.Column2, where the other typed routes default to Original; the
        /// paired RequestInfo method uses the same default.
        /// </summary>
        public Task<ServiceResult<Uri>> GetPromotionImageAsync(
            int promotionId,
            CancellationToken cancellationToken,
            ImageType imageType = ImageType.Column2,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetPromotionImageRequestInfo(promotionId, imageType, width, height), cancellationToken);
        }

        public GetRequestInfo<Uri> GetPromotionImageRequestInfo(
            int promotionId,
            ImageType imageType = ImageType.Column2,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments("promotions", promotionId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Single-product lookup returning one Uri; no image type is sent.
        /// </summary>
        public Task<ServiceResult<Uri>> GetProductImageAsync(long productId, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetProductImageRequestInfo(productId, width, height), cancellationToken);
        }

        /// <summary>
        /// The request is typed as a page, but this method exposes a plain sequence, so it awaits
        /// the handler and reshapes the result rather than returning the handler's task directly.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(
           IEnumerable<long> productsIds,
           CancellationToken cancellationToken,
           int? width = default,
           int? height = default)
        {
            var request = _requestHandler.ExecuteAsync(GetProductsImagesRequestInfo(productsIds, width, height), cancellationToken);

            // The lambda yields the page's Items, or a new empty read-only list when the page or
            // its Items is null, so it never produces null.
            return (await request).Map(x => x?.Items ?? new List<ImageUrlModel>().AsReadOnly());
        }

        /// <summary>
        /// Uses the capitalized Products segment followed by the product id, the same segment the
        /// batch route uses without an id.
        /// </summary>
        public GetRequestInfo<Uri> GetProductImageRequestInfo(long productId, int? width = default, int? height = default)
        {
            return new GetRequestInfo<Uri>(BaseUrl
                .AppendPathSegments(Products, productId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Typed as PaginatedList so the response can be read as a page; GetProductsImagesAsync
        /// then keeps only its items.
        /// </summary>
        public GetRequestInfo<PaginatedList<ImageUrlModel>> GetProductsImagesRequestInfo(
            IEnumerable<long> productsIds,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<PaginatedList<ImageUrlModel>>(BaseUrl
                .AppendPathSegment(Products)
                .SetCollectionQueryParam("productIds", productsIds)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// productId is a collection despite its singular name, while menuFlowId is a single
        /// required value that is always sent.
        /// </summary>
        public Task<ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(IEnumerable<long> productId, long menuFlowId, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetInteractImageRequestInfo(productId, menuFlowId, width, height), cancellationToken);
        }

        /// <summary>
        /// Both query keys come from nameof, so they read productId and menuFlowId exactly as the
        /// parameters are named; renaming either parameter changes the request.
        /// </summary>
        public GetRequestInfo<IEnumerable<InteractImageUrlModel>> GetInteractImageRequestInfo(IEnumerable<long> productId, long menuFlowId, int? width = default, int? height = default)
        {
            return new GetRequestInfo<IEnumerable<InteractImageUrlModel>>(BaseUrl
                .AppendPathSegment("interact")
                .SetCollectionQueryParam(nameof(productId), productId)
                .SetQueryParam(nameof(menuFlowId), menuFlowId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Requests the menu flow's page of images and keeps only the first item; a null page, null
        /// Items or an empty page all give null.
        /// </summary>
        public async Task<ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            var request = _requestHandler.ExecuteAsync(GetMenuFlowImageRequestInfo(menuFlowId, width, height), cancellationToken);


            return (await request).Map(x => x?.Items?.FirstOrDefault());
        }

        /// <summary>
        /// Batch counterpart of GetMenuFlowImageAsync that returns the handler's result as is,
        /// without picking one item.
        /// </summary>
        public Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetMenuFlowsImagesAsync(
          IEnumerable<long> menuFlowIds,
          CancellationToken cancellationToken,
          int? width = default,
          int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetMenuFlowsImagesRequestInfo(menuFlowIds, width, height), cancellationToken);
        }

        /// <summary>
        /// Order types are passed as ints and returned as ImageUrlModel entries.
        /// </summary>
        public Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(
            IEnumerable<int> orderTypes,
            CancellationToken cancellationToken,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetOrderTypeImagesRequestInfo(orderTypes, width, height), cancellationToken);
        }

        public Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(
            IEnumerable<long> dietaryTagsIds,
            CancellationToken cancellationToken,
            int? width = default,
            int? height = default)
        {
            return _requestHandler.ExecuteAsync(GetDietaryTagsImagesRequestInfo(dietaryTagsIds, width, height), cancellationToken);
        }

        /// <summary>
        /// Typed as a page, which GetMenuFlowImageAsync narrows to a single model; the path uses
        /// the capitalized MenuFlows segment followed by the id.
        /// </summary>
        public GetRequestInfo<PaginatedList<ImageUrlModel>> GetMenuFlowImageRequestInfo(long menuFlowId, int? width = default, int? height = default)
        {
            return new GetRequestInfo<PaginatedList<ImageUrlModel>>(BaseUrl
                .AppendPathSegments("MenuFlows", menuFlowId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// No path segment is appended, so the request goes to the images root itself with the ids
        /// under the MenuFlows query key, alongside the optional size keys.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetMenuFlowsImagesRequestInfo(IEnumerable<long> menuFlowIds, int? width = default, int? height = default)
        {
            return new GetRequestInfo<IEnumerable<ImageUrlModel>>(BaseUrl
                .SetCollectionQueryParam("MenuFlows", menuFlowIds)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Ids go under the orderTypes key on the orderType segment.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetOrderTypeImagesRequestInfo(
            IEnumerable<int> orderTypes,
            int? width = default,
            int? height = default)
        {
            return new GetRequestInfo<IEnumerable<ImageUrlModel>>(BaseUrl
                .AppendPathSegment("orderType")
                .SetCollectionQueryParam("orderTypes", orderTypes)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }

        /// <summary>
        /// Ids are sent under the singular key dietaryTagId on the dietaryTags segment, though the
        /// parameter holds many ids.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetDietaryTagsImagesRequestInfo(
          IEnumerable<long> dietaryTagsIds,
          int? width = default,
          int? height = default)
        {
            return new GetRequestInfo<IEnumerable<ImageUrlModel>>(BaseUrl
                .AppendPathSegment("dietaryTags")
                .SetCollectionQueryParam("dietaryTagId", dietaryTagsIds)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
        }
    }
}
