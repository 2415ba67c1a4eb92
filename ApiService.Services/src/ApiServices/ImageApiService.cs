/*
 * Builds GET request descriptions for image endpoints under an "images" path and runs them through
 * the request handler inherited from ApiServiceBase. Each RequestInfo method appends path segments
 * and query parameters to BaseUrl and wraps the resulting URL in a GetRequestInfo typed with the
 * expected response. The matching Async method passes that object and the cancellation token to
 * _requestHandler.ExecuteAsync and returns its ServiceResult. Only the product-list and menu-flow
 * methods reshape the result, by flattening or picking from a paginated list.
 */
#region using

using ApiService.Core.Abstractions;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Interfaces;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using Flurl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Extensions;

#endregion

namespace ApiService.Services.ApiServices;
public class ImageApiService : ApiServiceBase, IImageApiService
{
    #region Constants

    /// <summary>
    /// Path segment that BaseUrl appends, so every URL built in this class sits under it.
    /// </summary>
    const string Images = "images";

    /// <summary>
    /// Query parameter names shared by every request; Flurl's SetQueryParam leaves a parameter out
    /// when its value is null, so unset sizes send nothing.
    /// </summary>
    const string Width = "width";
    const string Height = "height";
    const string ImageTypeParam = "imageType";

    const string Location = "location";
    const string Products = "Products";

    #endregion

    #region Base Properties

    /// <summary>
    /// Rebuilt from base.BaseUrl on each access. For example, a base of ".../api" becomes
    /// ".../api/images", and GetProductImageRequestInfo(5) then yields ".../api/images/Products/5".
    /// </summary>
    protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(Images);

    #endregion

    #region Constructors

    /// <summary>
    /// The handler goes to the base class; every Async method below executes through the inherited
    /// _requestHandler.
    /// </summary>
    public ImageApiService(IRequestHandler requestHandler) : base(requestHandler)
    {
    }

    #endregion

    #region Public Request Info Methods

    /// <summary>
    /// With voucherId 12, width 200 and height null, this yields
    /// "images/mobilevoucher/12?width=200".
    /// </summary>
    public GetRequestInfo<Uri> GetMobileVoucherImageRequestInfo(int voucherId, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments("mobilevoucher", voucherId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// The type argument declares the expected response as a paginated list of URIs, not a single
    /// Uri.
    /// </summary>
    public GetRequestInfo<PaginatedList<Uri>> GetIntroductionPageImagesRequestInfo(int pageId, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments("introductionPage", pageId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// The symbology defaults to QrCode and is never null, so it is always present; query
    /// parameters appear in the order they are set, symbology first.
    /// </summary>
    public GetRequestInfo<Uri> GetMemberCardBarcodeUrlRequestInfo(long memberId, int? width = null, int? height = null, BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.QrCode)
        => new(
            BaseUrl
                .AppendPathSegments("memberCardBarcodes", memberId)
                .SetQueryParam("barcodeSymbology", barcodeSymbology)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));
    /// <summary>
    /// Unlike the size parameters, imageType is not nullable, so it is always in the query, with
    /// Logo as the default.
    /// </summary>
    public GetRequestInfo<Uri> GetLocationImageRequestInfo(int locationId, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments(Location, locationId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Uses the same "location" segment as the single-location request but carries no id in the
    /// path; the ids go through the collection helper under "locationIds".
    /// </summary>
    public GetRequestInfo<IEnumerable<ImageUrlModel>> GetLocationsImageRequestInfo(IEnumerable<int> locationIds, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments(Location)
                .SetCollectionQueryParam("locationIds", locationIds)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Product ids here are int, while the member free product and catalogue product requests take
    /// long.
    /// </summary>
    public GetRequestInfo<Uri> GetOnlineMenuProductDetailedImageRequestInfo(int productId, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments("onlineMenuProducts", productId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Only size parameters apply; no image type is sent for page products.
    /// </summary>
    public GetRequestInfo<PaginatedList<ImageUrlModel>> GetOnlineMenuPageProductsImagesRequestInfo(int pageId, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments("onlineMenuPageProducts", pageId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// The segment is the singular "onlineMenuPage" and the ids go under "pageId". No defaults, so
    /// callers must give every argument, including null sizes.
    /// </summary>
    public GetRequestInfo<IEnumerable<ImageUrlModel>> GetPagesImagesRequestInfo(IEnumerable<int> pageIds, ImageType imageType, int? width, int? height)
        => new(
                BaseUrl
                .AppendPathSegment("onlineMenuPage")
                .SetCollectionQueryParam("pageId", pageIds)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// AppendPathSegments with a single segment behaves like AppendPathSegment; no image type is
    /// sent for loyalty programs.
    /// </summary>
    public GetRequestInfo<IEnumerable<ImageUrlModel>> GetLoyaltyProgramsImagesRequestInfo(IEnumerable<long> programIds, int? width, int? height)
        => new(
                BaseUrl
                .AppendPathSegments("loyaltyPrograms")
                .SetCollectionQueryParam("programIds", programIds)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Builds "memberFreeProducts/{productId}" with a long id and Logo as the default image type.
    /// </summary>
    public GetRequestInfo<Uri> GetMemberFreeProductImageRequestInfo(long productId, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
       => new(
           BaseUrl
               .AppendPathSegments("memberFreeProducts", productId)
               .SetQueryParam(ImageTypeParam, imageType)
               .SetQueryParam(Width, width)
               .SetQueryParam(Height, height));

    /// <summary>
    /// The default image type is Promotion, unlike the Logo default of the other typed requests.
    /// </summary>
    public GetRequestInfo<Uri> GetPromotionImageRequestInfo(int promotionId, ImageType imageType = ImageType.Promotion, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments("promotions", promotionId)
                .SetQueryParam(ImageTypeParam, imageType)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Shares the capitalised "Products" segment with the multi-product request, which differs only
    /// by carrying ids in the query instead of the path.
    /// </summary>
    public GetRequestInfo<Uri> GetProductImageRequestInfo(long productId, int? width = null, int? height = null)
        => new(
            BaseUrl
                .AppendPathSegments(Products, productId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Declared as a paginated list; GetProductsImagesAsync unwraps it to its items.
    /// </summary>
    public GetRequestInfo<PaginatedList<ImageUrlModel>> GetProductsImagesRequestInfo(IEnumerable<long> productsIds, int? width = null, int? height = null)
    => new(
        BaseUrl
            .AppendPathSegment(Products)
            .SetCollectionQueryParam("productIds", productsIds)
            .SetQueryParam(Width, width)
            .SetQueryParam(Height, height));

    /// <summary>
    /// Product ids go through the collection helper under the singular name "productId", while
    /// menuFlowId is one plain value that is always sent.
    /// </summary>
    public GetRequestInfo<IEnumerable<InteractImageUrlModel>> GetInteractImageRequestInfo(IEnumerable<long> productId, long menuFlowId, int? width = null, int? height = null)
    => new(
         BaseUrl
             .AppendPathSegment("interact")
             .SetCollectionQueryParam("productId", productId)
             .SetQueryParam("menuFlowId", menuFlowId)
             .SetQueryParam(Width, width)
             .SetQueryParam(Height, height));


    /// <summary>
    /// Declared as a paginated list, though GetMenuFlowImageAsync keeps only its first item.
    /// </summary>
    public GetRequestInfo<PaginatedList<ImageUrlModel>> GetMenuFlowImageRequestInfo(long menuFlowId, int? width = null, int? height = null)
    => new(
            BaseUrl
                .AppendPathSegments("MenuFlows", menuFlowId)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// Order types are passed as int values under "orderTypes".
    /// </summary>
    public GetRequestInfo<IEnumerable<ImageUrlModel>> GetOrderTypeImagesRequestInfo(IEnumerable<int> orderTypes, int? width = null, int? height = null)
        => new(
           BaseUrl
                .AppendPathSegment("orderType")
                .SetCollectionQueryParam("orderTypes", orderTypes)
                .SetQueryParam(Width, width)
                .SetQueryParam(Height, height));

    /// <summary>
    /// The segment is plural ("dietaryTags") but the query name is singular ("dietaryTagId").
    /// </summary>
    public GetRequestInfo<IEnumerable<ImageUrlModel>> GetDietaryTagsImagesRequestInfo(IEnumerable<long> dietaryTagsIds, int? width = null, int? height = null)
       => new(
          BaseUrl
               .AppendPathSegment("dietaryTags")
               .SetCollectionQueryParam("dietaryTagId", dietaryTagsIds)
               .SetQueryParam(Width, width)
               .SetQueryParam(Height, height));

    #endregion

    #region Public Methods

    /// <summary>
    /// Builds the request with the matching RequestInfo method and returns the handler's result
    /// unchanged; most of the Async methods below follow this shape.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetMobileVoucherImageRequestInfo(voucherId, width, height), cancellationToken);

    public async Task<Common.DTO.ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetIntroductionPageImagesRequestInfo(pageId, width, height), cancellationToken);

    /// <summary>
    /// The Async signature puts width and height before the symbology, the same order as the
    /// RequestInfo method; arguments pass through in that order.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId, CancellationToken cancellationToken, int? width = null, int? height = null, BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.QrCode)
        => await _requestHandler.ExecuteAsync(GetMemberCardBarcodeUrlRequestInfo(memberId, width, height, barcodeSymbology), cancellationToken);
    public async Task<Common.DTO.ServiceResult<Uri>> GetLocationImageAsync(int locationId, CancellationToken cancellationToken, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetLocationImageRequestInfo(locationId, imageType, width, height), cancellationToken);

    /// <summary>
    /// The cancellation token comes last here and no parameter has a default, unlike most methods
    /// in this region.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetLocationsImageAsync(IEnumerable<int> locationIds, ImageType imageType, int? width, int? height, CancellationToken cancellationToken)
        => await _requestHandler.ExecuteAsync(GetLocationsImageRequestInfo(locationIds, imageType, width, height), cancellationToken);

    public async Task<Common.DTO.ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
       => await _requestHandler.ExecuteAsync(GetOnlineMenuProductDetailedImageRequestInfo(productId, imageType, width, height), cancellationToken);

    public async Task<Common.DTO.ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetOnlineMenuPageProductsImagesRequestInfo(pageId, width, height), cancellationToken);

    /// <summary>
    /// Forwards the program ids and sizes; the request sends no image type.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetLoyaltyProgramsImagesAsync(IEnumerable<long> programIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetLoyaltyProgramsImagesRequestInfo(programIds, width, height), cancellationToken);

    /// <summary>
    /// Like GetLocationsImageAsync, the token is last and every argument is required.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetPagesImagesAsync(IEnumerable<int> pageIds, ImageType imageType, int? width, int? height, CancellationToken cancellationToken)
        => await _requestHandler.ExecuteAsync(GetPagesImagesRequestInfo(pageIds, imageType, width, height), cancellationToken);

    public async Task<Common.DTO.ServiceResult<Uri>> GetMemberFreeProductImageAsync(long productId, CancellationToken cancellationToken, ImageType imageType = ImageType.Logo, int? width = null, int? height = null)
       => await _requestHandler.ExecuteAsync(GetMemberFreeProductImageRequestInfo(productId, imageType, width, height), cancellationToken);

    /// <summary>
    /// Keeps Promotion as the default image type so the Async and RequestInfo defaults agree.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<Uri>> GetPromotionImageAsync(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.Promotion, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetPromotionImageRequestInfo(promotionId, imageType, width, height), cancellationToken);

    public async Task<Common.DTO.ServiceResult<Uri>> GetProductImageAsync(long productId, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetProductImageRequestInfo(productId, width, height), cancellationToken);

    /// <summary>
    /// The lambda replaces a null payload with an empty sequence and otherwise keeps only Items. A
    /// page holding three models yields those three, and any further pages are not fetched.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        => (await _requestHandler.ExecuteAsync(
            GetProductsImagesRequestInfo(productsIds,width,height),
            cancellationToken)).Map(x => x?.Items ?? Enumerable.Empty<ImageUrlModel>());

    public async Task<Common.DTO.ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(IEnumerable<long> productId, long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetInteractImageRequestInfo(productId, menuFlowId, width, height), cancellationToken);

    /// <summary>
    /// Keeps the first item of the returned page. If the payload or its Items is null, or the list
    /// is empty, the mapped value is null.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null)
        => (await _requestHandler.ExecuteAsync(GetMenuFlowImageRequestInfo(menuFlowId, width, height), cancellationToken))
                .Map(x => x?.Items?.FirstOrDefault());

    /// <summary>
    /// Forwards the order type values and sizes unchanged; the result stays a plain sequence.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(IEnumerable<int> orderTypes, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetOrderTypeImagesRequestInfo(orderTypes, width, height), cancellationToken);

    /// <summary>
    /// Forwards the tag ids and sizes; the response is returned as a sequence without paging.
    /// </summary>
    public async Task<Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(IEnumerable<long> dietaryTagsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        => await _requestHandler.ExecuteAsync(GetDietaryTagsImagesRequestInfo(dietaryTagsIds, width, height), cancellationToken);

    #endregion

}
