/*
 * Serves product category lookups from a cache and falls back to the product service on a miss or
 * when forceUpdate is set. Fetched categories are wrapped in the requested cacheable type T and
 * written back to the cache before they are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using LocalStorageService.DTO.Product;

namespace BusinessLogic.Services
{
    public class ProductBusinessLogic : IProductBusinessLogic
    {
        private readonly IProductService _productService;
        private readonly ICacheService _cacheService;

        public ProductBusinessLogic(IProductService productService, ICacheService cacheService)
        {
            _productService = productService;
            _cacheService = cacheService;
        }

        public async Task<ServiceResult<IEnumerable<T>>> GetProductCategoryLookupAsync<T>(
            CancellationToken cancellationToken, bool forceUpdate = false) where T : CacheableLocalProductCategoryLookupModel
        {
            if (forceUpdate)
            {
                // Clearing the cache first means a failed fetch leaves it empty rather than stale.
                _cacheService.Delete<T>();
                return await SaveAndReturnProductCategories();
            }

            var productCategories = _cacheService.Get<T>().ToList();
            // An empty cache counts as a miss, so a service that returns no categories is called
            // again on every request.
            if (!productCategories.Any())
            {
                return await SaveAndReturnProductCategories();
            }

            return new ServiceResult<IEnumerable<T>>(productCategories);

            // The local function captures cancellationToken and T from the enclosing call.
            async Task<ServiceResult<IEnumerable<T>>> SaveAndReturnProductCategories()
            {
                var result = await _productService.GetProductCategoriesAsync(cancellationToken);
                if (result.Exception != null)
                {
                    // Maps the failed result to the target type, so the caller receives the
                    // failure instead of data.
                    return result.Map<IEnumerable<T>>();
                }

                if (result.Response != null)
                {
                    var productCategoryLookupModels = result.Response
                        .Select(x => (T)Activator.CreateInstance(typeof(T), new object[] { x })).ToList();
                    _cacheService.Add(productCategoryLookupModels);

                    return new ServiceResult<IEnumerable<T>>(productCategoryLookupModels, result.ResponseCode);
                }

                // A successful call without a body writes nothing to the cache and passes null
                // through with the response code.
                return new ServiceResult<IEnumerable<T>>(null, result.ResponseCode);
            }
        }
    }
}
