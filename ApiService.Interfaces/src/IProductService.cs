/*
 * Declares product queries as request-info builders paired with async methods returning a
 * ServiceResult. Every request-info method here returns a GetRequestInfo, and every async method
 * takes a CancellationToken. Three members are marked Obsolete and point callers to
 * GetProductsWithIngredientsAsync. Several lookups are overloads told apart by parameter type, and
 * for some pairs the async payload has a different shape from the request-info payload.
 */
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Args;
using ApiService.DTO.Product;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface IProductService
    {
        GetRequestInfo<ProductModel> GetProductRequestInfo(long productId);
        /// <summary>
        /// Obsolete without the error flag still allows calls but flags each use with a warning.
        /// The replacement yields ProductRecipeModel items rather than ProductWithIngredients.
        /// </summary>
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        GetRequestInfo<IEnumerable<ProductWithIngredients>> GetProductsRequestInfo(IEnumerable<long> productIds, int locationNo);
        /// <summary>
        /// orderTypeId is optional and null when omitted.
        /// </summary>
        GetRequestInfo<IEnumerable<ProductRecipeModel>> GetProductsWithIngredientsRequestInfo(IEnumerable<long> productIds, int locationNo, int? orderTypeId = null);
        GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(long productId);
        /// <summary>
        /// Overloads the single-id version with a sequence of ids, and both return the same
        /// paginated payload type.
        /// </summary>
        GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(IEnumerable<long> products);
        GetRequestInfo<PaginatedList<ProductLookupModel>> GetProductLookupRequestInfo(ProductLookupRequestModel productLookupRequestModel);
        /// <summary>
        /// Calling GetProductLookupRequestInfo with no arguments binds to this overload, because
        /// the model overload has no default. The result is a dictionary keyed by long ids.
        /// </summary>
        GetRequestInfo<IDictionary<long, string>> GetProductLookupRequestInfo(bool excludeSystemProducts = false);
        /// <summary>
        /// Typed as a dictionary keyed by int, while GetProductCategoriesAsync yields a sequence of
        /// ProductCategoryLookupModel. The two payloads are not interchangeable.
        /// </summary>
        GetRequestInfo<IDictionary<int, string>> GetProductCategoriesRequestInfo();
        /// <summary>
        /// Typed as a PaginatedList, while GetMasterCategoriesAsync yields a plain sequence of the
        /// same model.
        /// </summary>
        GetRequestInfo<PaginatedList<ProductMasterCategoryModel>> GetMasterCategoriesRequestInfo(TagFilterArgs filterArgs, PagingArgs pagingArgs);
        /// <summary>
        /// dateToCheck is required and non-nullable here.
        /// </summary>
        GetRequestInfo<ProductRestrictionsResponse> GetProductRestrictionsRequestInfo(int locationNo, DateTime dateToCheck);
        Task<ServiceResult<ProductModel>> GetProductAsync(long productId, CancellationToken cancellationToken);
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        Task<ServiceResult<ProductWithIngredients>> GetProductAsync(long productId, int locationNo, CancellationToken cancellationToken);
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        Task<ServiceResult<IEnumerable<ProductWithIngredients>>> GetProductsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken);
        /// <summary>
        /// The token comes before orderTypeId because optional parameters must be last.
        /// </summary>
        Task<ServiceResult<IEnumerable<ProductRecipeModel>>> GetProductsWithIngredientsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken, int? orderTypeId = null);
        Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>> GetProductRecipeIngredientAsync(long productId, CancellationToken cancellationToken);
        Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>> GetProductRecipeIngredientAsync(IEnumerable<long> products, CancellationToken cancellationToken);
        /// <summary>
        /// Yields a plain sequence, although GetProductLookupRequestInfo for the same model is
        /// typed as a PaginatedList.
        /// </summary>
        Task<ServiceResult<IEnumerable<ProductLookupModel>>> GetProductLookupAsync(ProductLookupRequestModel productLookupRequestModel, CancellationToken cancellationToken);
        /// <summary>
        /// The token is the first parameter so that excludeSystemProducts can stay optional.
        /// </summary>
        Task<ServiceResult<IDictionary<long, string>>> GetProductLookupAsync(CancellationToken cancellationToken, bool excludeSystemProducts = false);
        Task<ServiceResult<IEnumerable<ProductCategoryLookupModel>>> GetProductCategoriesAsync(CancellationToken cancellationToken);
        Task<ServiceResult<IEnumerable<ProductMasterCategoryModel>>> GetMasterCategoriesAsync(TagFilterArgs filterArgs, PagingArgs pagingArgs, CancellationToken cancellationToken);
        Task<ServiceResult<ProductRestrictionsResponse>> GetProductRestrictionsAsync(int locationNo, DateTime dateToCheck, CancellationToken cancellationToken);
    }
}
