/*
 * Loads product images through the image API service in batches of BatchSize ids and maps each
 * returned image to a product id and URL. GetProductsImages starts the batched run without
 * awaiting it and returns Subject. GetProductsImagesAsync awaits the collection that
 * RunBatchedAsync returns. The payload for each batch is a paginated list, and
 * ConvertPayloadToModelAsync reads only its Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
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
    public class ProductImageAssignment : BatchedServiceAssignment<ProductImageSubject, ProductImage, PaginatedList<ImageUrlModel>, long>
    {
        /// <summary>
        /// Half the batch size the location and menu page images use, so 120 product ids go out as
        /// requests of 50, 50 and 20.
        /// </summary>
        private const int BatchSize = 50;
        private readonly IImageApiService _imageApiService;

        public ProductImageAssignment(
            ProductImageSubject subject,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper mitarelInternetConnectionHelper,
            IImageApiService imageApiService)
            : base(subject, defaultValue: new ProductImage[] { }.ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
            _imageApiService = imageApiService;
        }

        public IObservable<ProductImage> GetProductsImages(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            // The task is discarded and Subject is returned before any batch completes. The
            // caller's width and height are captured for every batch.
            RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, width, height), productsIds, BatchSize);
            return Subject;
        }

        public async Task<IReadOnlyCollection<ProductImage>> GetProductsImagesAsync(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            return await RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, width, height), productsIds, BatchSize);
        }

        protected override ValueTask<IReadOnlyCollection<ProductImage>> ConvertPayloadToModelAsync(PaginatedList<ImageUrlModel> payload, IEnumerable<long> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            // Both a null page and a page with no items give the empty default. Items without a
            // ParentId are dropped, and ParentId is cast to int for ProductId even though the
            // requested ids are long.
            return payload is null || payload.Items.IsNullOrEmpty()
                ? new ValueTask<IReadOnlyCollection<ProductImage>>(_defaultValue)
                : new ValueTask<IReadOnlyCollection<ProductImage>>(payload.Items
                    .Where(item => item.ParentId.HasValue)
                    .Select(item => new ProductImage
                    {
                        ProductId = (int)item.ParentId,
                        ImageUrl = item.ImageUrl
                    })
                    .ToReadOnlyList());
        }

        /// <summary>
        /// The request type matches the paginated payload that ConvertPayloadToModelAsync expects.
        /// </summary>
        private GetRequestInfo<PaginatedList<ImageUrlModel>> CreateRequestInfo(IEnumerable<long> productIds, int? width, int? height)
        {
            return _imageApiService.GetProductsImagesRequestInfo(productIds, width, height);
        }
    }
}
