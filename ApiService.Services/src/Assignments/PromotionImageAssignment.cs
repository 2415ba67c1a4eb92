/*
 * Fetches promotion images by asking the image API service for a request description, running it
 * through the inherited transparent assignment, and turning the returned Uri into a PromotionImage
 * stamped with the promotion id and image type. Single lookups come as an observable stream or a
 * task. Batch lookups expand every promotion id against every image type and issue one single
 * lookup per pair.
 */
namespace ApiService.Services.Assignments;
using Generic = System.Collections.Generic;
using Threading = System.Threading;
using Tasks = System.Threading.Tasks;
using Reactive =  System.Reactive;
using Linq = System.Linq;
using MITAREL.Common.Abstractions.Interfaces;
using System;
using System.Linq;
using System.Reactive.Linq;
using ApiService.DTO.Enums;
using System.Threading.Tasks;
using ApiService.Core.Assignments;
using ApiService.Common.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.Services.Subjects;
using ApiService.Core.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;


public class PromotionImageAssignment : TransparentServiceAssignment<PromotionImageSubject, PromotionImage, Uri, (int promotionId, ImageType imageType)>
{
    private readonly IImageApiService _imageApiService;

    public PromotionImageAssignment(PromotionImageSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IMitarelLogger logger, IMitarelInternetConnectionHelper mitarelInternetConnectionHelper, IImageApiService imageApiService) : base(subject, null, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
    {
        _imageApiService = imageApiService;
    }

    /// <summary>
    /// The tuple (promotionId, imageType) is the argument handed to the base run and later to
    /// ConvertPayloadToModelAsync. Width and height only shape the request and are not part of it.
    /// The filter drops any emitted image whose id or type differs from this request.
    /// </summary>
    public IObservable<PromotionImage> GetPromotionImage(int promotionId, Threading::CancellationToken cancellationToken, ImageType imageType = ImageType.MenuItem, int? width = null, int? height = null) =>
        RunWithObservable(GetPromotionImageRequestInfo(promotionId, imageType, width, height), cancellationToken, false, (promotionId, imageType)).Where(promotionImage => promotionImage.PromotionId == promotionId && promotionImage.Type == imageType);

    public async Tasks::Task<PromotionImage> GetPromotionImageAsync(int promotionId, Threading::CancellationToken cancellationToken, ImageType imageType = ImageType.MenuItem, int? width = null, int? height = null) =>
        await RunAsync(GetPromotionImageRequestInfo(promotionId, imageType, width, height), cancellationToken, false, (promotionId, imageType));

    public IObservable<PromotionImage> GetPromotionImages(Generic::IEnumerable<int> promotionIds, Threading::CancellationToken cancellationToken, Generic::IEnumerable<ImageTypeModel>? imageTypes = null)
    {
        // A null or empty type list falls back to one MenuItem entry with no width or height, so
        // each id still yields exactly one request.
        if (imageTypes.IsNullOrEmpty())
        {
            imageTypes = new Generic::List<ImageTypeModel>
            {
                new ImageTypeModel(ImageType.MenuItem)
            }.AsReadOnly();
        }

        // Every id is paired with every type, so ids [1, 2] and types [MenuItem, X] give four
        // streams: (1,MenuItem), (1,X), (2,MenuItem), (2,X). Merge interleaves their images as
        // they arrive.
        return Reactive::Linq.Observable.Merge(promotionIds.SelectMany(
            promotionId => imageTypes.Select(imageType => (promotionId, imageType))).ToList().Select(
            promotion => GetPromotionImage(promotion.promotionId, cancellationToken, promotion.imageType.Type, promotion.imageType.Width, promotion.imageType.Height)));
    }

    public async Tasks::Task<Generic::IList<PromotionImage>> GetPromotionImagesAsync(Generic::IEnumerable<int> promotionIds, Threading::CancellationToken cancellationToken, Generic::IEnumerable<ImageTypeModel>? imageTypes = null)
    {
        if (imageTypes.IsNullOrEmpty())
        {
            imageTypes = new Generic::List<ImageTypeModel>
            {
                new ImageTypeModel(ImageType.MenuItem)
            }.AsReadOnly();
        }

        // WhenAll returns results in the order of the id/type pairs, not completion order, and
        // faults if any single request fails.
        return await Tasks::Task.WhenAll(promotionIds.SelectMany(
            promotionId => imageTypes.Select(imageType => (promotionId, imageType))).ToList().Select(
            promotion => GetPromotionImageAsync(promotion.promotionId, cancellationToken, promotion.imageType.Type, promotion.imageType.Width, promotion.imageType.Height)).ToList());
    }

    /// <summary>
    /// Conversion is synchronous and only copies the id and type from the argument tuple next to
    /// the Uri, so the ValueTask completes immediately.
    /// </summary>
    protected override ValueTask<PromotionImage> ConvertPayloadToModelAsync(Uri payload, (int promotionId, ImageType imageType) argument, Threading::CancellationToken cancellationToken, bool forceRefresh) =>
        new(new PromotionImage { Image = payload, PromotionId = argument.promotionId, Type = argument.imageType });

    private GetRequestInfo<Uri> GetPromotionImageRequestInfo(int promotionId, ImageType imageType, int? width, int? height) =>
        _imageApiService.GetPromotionImageRequestInfo(promotionId, imageType, width, height);
}
