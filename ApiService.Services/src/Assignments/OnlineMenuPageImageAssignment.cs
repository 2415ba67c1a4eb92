/*
 * Loads images for a set of online menu page ids through the image API service in batches of 100
 * ids, and maps each returned image to its page id and URL. GetPagesImages starts the batched run
 * without awaiting it and returns Subject. GetPagesImagesAsync awaits the collection that
 * RunBatchedAsync returns. Each batch's request carries the caller's required image type and
 * optional width and height, and each payload goes through ConvertPayloadToModelAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.Services.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace ApiService.Services.Assignments
{
    public class OnlineMenuPageImageAssignment : BatchedServiceAssignment<OnlineMenuPageImageSubject, OnlineMenuPageImage, IEnumerable<ImageUrlModel>, int>
    {
        private readonly IImageApiService _imageApiService;

        public OnlineMenuPageImageAssignment(
            OnlineMenuPageImageSubject subject,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper mitarelInternetConnectionHelper,
            IImageApiService imageApiService)
            : base(subject, defaultValue: new OnlineMenuPageImage[] { }.ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
            _imageApiService = imageApiService;
        }

        public IObservable<OnlineMenuPageImage> GetPagesImages(IEnumerable<int> pageIds, ImageType imageType, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            // The task is discarded, so this returns at once. A list of 150 page ids is sent as
            // one request of 100 ids and one of 50.
            RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, imageType, width, height), pageIds, 100);
            return Subject;
        }

        public async Task<IReadOnlyCollection<OnlineMenuPageImage>> GetPagesImagesAsync(IEnumerable<int> pageIds, ImageType imageType, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            return await RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, imageType, width, height), pageIds, 100);
        }

        protected override ValueTask<IReadOnlyCollection<OnlineMenuPageImage>> ConvertPayloadToModelAsync(IEnumerable<ImageUrlModel> payload, IEnumerable<int> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            // A null or empty payload yields the empty default. Otherwise, items without a
            // ParentId are skipped because the page id comes from it, so the cast after the filter
            // cannot throw. Unlike the location images, only the URL string is kept, not the whole
            // image item.
            return payload.IsNullOrEmpty()
                ? new ValueTask<IReadOnlyCollection<OnlineMenuPageImage>>(_defaultValue)
                : new ValueTask<IReadOnlyCollection<OnlineMenuPageImage>>(payload
                    .Where(item => item.ParentId.HasValue)
                    .Select(item => new OnlineMenuPageImage
                    {
                        PageId = (int)item.ParentId,
                        ImageUrl = item.ImageUrl,
                    })
                    .ToReadOnlyList());
        }

        /// <summary>
        /// Called once per batch with that batch's page ids, together with the options captured
        /// from the public call.
        /// </summary>
        private GetRequestInfo<IEnumerable<ImageUrlModel>> CreateRequestInfo(IEnumerable<int> pageIds, ImageType imageType, int? width, int? height)
        {
            return _imageApiService.GetPagesImagesRequestInfo(pageIds, imageType, width, height);
        }
    }
}
