/*
 * Loads images for a set of location ids through the image API service in batches of 100 ids, and
 * maps each returned image to its location number. GetLocationsImage starts the batched run
 * without awaiting it and returns Subject. GetLocationsImageAsync awaits what RunBatchedAsync
 * returns. For each batch, the request comes from CreateRequestInfo with the caller's image type
 * and optional width and height, and the payload is mapped by ConvertPayloadToModelAsync.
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
    public class LocationImageAssignment : BatchedServiceAssignment<LocationImageSubject, LocationImage, IEnumerable<ImageUrlModel>, int>
    {
        private readonly IImageApiService _imageApiService;

        public LocationImageAssignment(
            LocationImageSubject subject,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper mitarelInternetConnectionHelper,
            IImageApiService imageApiService)
            : base(subject, defaultValue: new LocationImage[] { }.ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
            _imageApiService = imageApiService;
        }

        public IObservable<LocationImage> GetLocationsImage(IEnumerable<int> locationIds, CancellationToken cancellationToken, ImageType imageType = ImageType.ForList, int? width = default, int? height = default)
        {
            // The task RunBatchedAsync returns is discarded, so this method returns before any
            // batch completes. Each request holds at most 100 ids, so 250 ids give batches of 100,
            // 100 and 50.
            RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, imageType, width, height), locationIds, 100);
            return Subject;
        }

        public async Task<IEnumerable<LocationImage>> GetLocationsImageAsync(IEnumerable<int> locationIds, CancellationToken cancellationToken, ImageType imageType = ImageType.ForList, int? width = default, int? height = default)
        {
            return await RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, imageType, width, height), locationIds, 100);
        }

        protected override ValueTask<IReadOnlyCollection<LocationImage>> ConvertPayloadToModelAsync(IEnumerable<ImageUrlModel> payload, IEnumerable<int> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            // A null or empty payload gives the shared empty default. Otherwise, images without a
            // ParentId are dropped because the location number comes from it. For example, three
            // images of which one lacks a ParentId give two LocationImages. Thanks to the filter,
            // the cast of ParentId cannot throw.
            return payload.IsNullOrEmpty()
                ? new ValueTask<IReadOnlyCollection<LocationImage>>(_defaultValue)
                : new ValueTask<IReadOnlyCollection<LocationImage>>(payload
                    .Where(item => item.ParentId.HasValue)
                    .Select(item => new LocationImage
                    {
                        LocationNo = (int)item.ParentId,
                        Image = item
                    })
                    .ToReadOnlyList());
        }

        /// <summary>
        /// Receives one batch of ids from RunBatchedAsync, not the whole list, along with the
        /// options the caller gave.
        /// </summary>
        private GetRequestInfo<IEnumerable<ImageUrlModel>> CreateRequestInfo(IEnumerable<int> locationIds, ImageType imageType, int? width, int? height)
        {
            return _imageApiService.GetLocationsImageRequestInfo(locationIds, imageType, width, height);
        }
    }
}
