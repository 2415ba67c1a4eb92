namespace BusinessLogic.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using ApiService.Common.DTO;

    using LocalStorageService.DTO.Product;

    /// <summary>
    /// Contract for product category lookups wrapped in a ServiceResult. T must derive from
    /// CacheableLocalProductCategoryLookupModel, and forceUpdate defaults to false, so callers get
    /// cached data unless they request a refresh.
    /// </summary>
    public interface IProductBusinessLogic
    {
        /// <summary>
        /// Gets product categories.
        /// </summary>
        /// <typeparam name="T">
        /// the product category lookup type.
        /// </typeparam>
        /// <param name="cancellationToken">
        /// cancellation token.
        /// </param>
        /// <param name="forceUpdate">
        /// The force update.
        /// </param>
        /// <returns>
        /// product category lookup models.
        /// </returns>
        Task<ServiceResult<IEnumerable<T>>> GetProductCategoryLookupAsync<T>(CancellationToken cancellationToken, bool forceUpdate = false)
            where T : CacheableLocalProductCategoryLookupModel;
    }
}
