/*
 * Builds GET request descriptions for product endpoints and runs them through the shared request
 * handler. Each public RequestInfo method appends path segments to BaseUrl, adds query parameters
 * and returns a GetRequestInfo typed with the expected response. Each Async method calls its
 * matching RequestInfo method and passes the result, with the cancellation token, to
 * _requestHandler.ExecuteAsync. Some Async methods then reshape the ServiceResult: paged responses
 * are reduced to their Items, a category dictionary becomes a list of models, and a one-product
 * call takes the first element of a list response. BaseUrl and _requestHandler come from
 * TaskApiServiceBase.
 */
using ApiService;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Args;
using ApiService.DTO.Product;
using ApiService.Interfaces;
using ApiService.Services.Base;
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace ApiService.Services
{
	/// <summary>
	/// The RequestInfo methods are public, so a caller can obtain a request description without
	/// executing it.
	/// </summary>
	public class ProductService : TaskApiServiceBase,
		IProductService
	{
		/// <summary>
		/// These strings are shared path segments, and Products and ProductIDs also serve as query
		/// parameter names.
		/// </summary>
		private const string Products = "products";
		private const string Ingredients = "ingredients";
		private const string Location = "location";
		private const string ProductIDs = "productIDs";
		private const string Lookup = "lookup";
		private const string ProductRestrictions = "productRestrictions";

		public ProductService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel) { }

		public GetRequestInfo<ProductModel> GetProductRequestInfo(long productId)
		{
			// For example, productId 42 gives BaseUrl/products/42.
			return new GetRequestInfo<ProductModel>(BaseUrl.AppendPathSegments(Products, productId));
		}

		[Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
		public GetRequestInfo<IEnumerable<ProductWithIngredients>> GetProductsRequestInfo(IEnumerable<long> productIds, int locationNo)
		{
			// The path is products/ingredients/location/{locationNo}, and the ids go in a
			// collection query parameter named productIDs.
			return new GetRequestInfo<IEnumerable<ProductWithIngredients>>(BaseUrl
				.AppendPathSegments(Products, Ingredients, Location, locationNo)
				.SetCollectionQueryParam(ProductIDs, productIds)
			);
		}

		public GetRequestInfo<IEnumerable<ProductRecipeModel>> GetProductsWithIngredientsRequestInfo(IEnumerable<long> productIds, int locationNo, int? orderTypeId = default)
		{
			// For location 5 the path is products/recipes/location/5. orderTypeId defaults to null
			// and is handed to SetQueryParam as given.
			return new GetRequestInfo<IEnumerable<ProductRecipeModel>>(BaseUrl
				.AppendPathSegments(Products, "recipes", Location, locationNo)
				.SetCollectionQueryParam(ProductIDs, productIds)
				.SetQueryParam("orderTypeId", orderTypeId));
		}

		public GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(long productId)
		{
			return new GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>>(BaseUrl
				.AppendPathSegments(Products, productId, Ingredients)
			);
		}

		public GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(IEnumerable<long> products)
		{
			// Unlike the single-id overload, the ids go in a query collection named products under
			// products/ingredients rather than in the path.
			return new GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>>(BaseUrl
				.AppendPathSegments(Products, Ingredients)
				.SetCollectionQueryParam(Products, products)
			);
		}

		public GetRequestInfo<PaginatedList<ProductLookupModel>> GetProductLookupRequestInfo(ProductLookupRequestModel productLookupRequestModel)
		{
			// Each field of the request model maps to one query parameter, while page number, page
			// size and tag filter args are added through their own helpers.
			return new GetRequestInfo<PaginatedList<ProductLookupModel>>(BaseUrl
				.AppendPathSegments(Products, Lookup)
				.SetQueryParam("locationNo", productLookupRequestModel.LocationNo)
				.SetQueryParam("filter", productLookupRequestModel.Filter, false)
				.SetCollectionQueryParam("familyIds", productLookupRequestModel.FamilyIds)
				.SetQueryParam("memberId", productLookupRequestModel.MemberId)
				.SetQueryParam("priceLevelId", productLookupRequestModel.PriceLevelId)
				.SetQueryParam("isActive", productLookupRequestModel.IsActive)
				.SetQueryParam("pricingDate", productLookupRequestModel.PricingDate)
				.SetQueryParam("includeBarcodes", productLookupRequestModel.IncludeBarcodes)
				.SetPagingArgsQueryParam(productLookupRequestModel.PageNo, productLookupRequestModel.PageSize)
				.SetTagFilterArgsQueryParam(productLookupRequestModel.TagFilterArgs)
				);
		}

		public GetRequestInfo<IDictionary<long, string>> GetProductLookupRequestInfo(bool excludeSystemProducts = false)
		{
			// The path order is lookup/products, the reverse of the paged lookup at
			// products/lookup, and the response is an id-to-name dictionary.
			return new GetRequestInfo<IDictionary<long, string>>(BaseUrl
				.AppendPathSegments(Lookup, Products)
				.SetQueryParam("excludeSystemProducts", excludeSystemProducts)
				);
		}

		public GetRequestInfo<IDictionary<int, string>> GetProductCategoriesRequestInfo()
		{
			return new GetRequestInfo<IDictionary<int, string>>(BaseUrl
				.AppendPathSegments(Lookup, "productCategories")
			);
		}

		public GetRequestInfo<PaginatedList<ProductMasterCategoryModel>> GetMasterCategoriesRequestInfo(TagFilterArgs filterArgs, PagingArgs pagingArgs)
		{
			return new GetRequestInfo<PaginatedList<ProductMasterCategoryModel>>(BaseUrl
				.AppendPathSegments(Products, "masterCategories")
				.SetTagFilterArgsQueryParam(filterArgs)
				.SetPagingArgsQueryParam(pagingArgs)
			);
		}

		public GetRequestInfo<ProductRestrictionsResponse> GetProductRestrictionsRequestInfo(int locationNo, DateTime dateToCheck)
		{
			// Targets products/productRestrictions, with the location and the date to check as
			// query parameters.
			return new GetRequestInfo<ProductRestrictionsResponse>(BaseUrl
				.AppendPathSegments(Products, ProductRestrictions)
				.SetQueryParam("locationNo", locationNo)
				.SetQueryParam("dateToCheck", dateToCheck)
			);
		}

		public async Task<ServiceResult<ProductModel>> GetProductAsync(long productId, CancellationToken cancellationToken)
		{
			return await _requestHandler.ExecuteAsync<ProductModel>(GetProductRequestInfo(productId), cancellationToken);
		}

		[Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
		public async Task<ServiceResult<ProductWithIngredients>> GetProductAsync(long productId, int locationNo, CancellationToken cancellationToken)
		{
			// Wraps the single id in a one-element read-only list so that the list endpoint can be
			// reused.
			var serviceResult = await _requestHandler.ExecuteAsync(GetProductsRequestInfo(new List<long> { productId }.AsReadOnly(), locationNo), cancellationToken);
			// The list result is narrowed to its first item, or to null when the response is null
			// or empty. The response code, message and exception are copied unchanged.
			return new ServiceResult<ProductWithIngredients>(serviceResult.Response?.FirstOrDefault(), serviceResult.ResponseCode, serviceResult.Message, serviceResult.Exception);
		}

		[Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
		public async Task<ServiceResult<IEnumerable<ProductWithIngredients>>> GetProductsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken)
		{
			return await _requestHandler.ExecuteAsync(GetProductsRequestInfo(productIds, locationNo), cancellationToken);
		}

		public async Task<ServiceResult<IEnumerable<ProductRecipeModel>>> GetProductsWithIngredientsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken, int? orderTypeId = default)
		{
			return await _requestHandler.ExecuteAsync(GetProductsWithIngredientsRequestInfo(productIds, locationNo, orderTypeId), cancellationToken);
		}

		public async Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>> GetProductRecipeIngredientAsync(long productId, CancellationToken cancellationToken)
		{
			return await _requestHandler.ExecuteAsync(GetProductRecipeIngredientRequestInfo(productId), cancellationToken);
		}

		public async Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>> GetProductRecipeIngredientAsync(IEnumerable<long> products, CancellationToken cancellationToken)
		{
			return await _requestHandler.ExecuteAsync(GetProductRecipeIngredientRequestInfo(products), cancellationToken);
		}

		public async Task<ServiceResult<IEnumerable<ProductLookupModel>>> GetProductLookupAsync(ProductLookupRequestModel productLookupRequestModel, CancellationToken cancellationToken)
		{
			// Map replaces the paginated wrapper with its Items and substitutes an empty read-only
			// list when the response or its Items is null, so paging metadata does not reach the
			// caller.
			return (await _requestHandler.ExecuteAsync(GetProductLookupRequestInfo(productLookupRequestModel), cancellationToken))
				.Map(response => response?.Items ?? new List<ProductLookupModel>().AsReadOnly());
		}

		public async Task<ServiceResult<IDictionary<long, string>>> GetProductLookupAsync(CancellationToken cancellationToken, bool excludeSystemProducts = false)
		{
			return await _requestHandler.ExecuteAsync(GetProductLookupRequestInfo(excludeSystemProducts), cancellationToken);
		}

		public async Task<ServiceResult<IEnumerable<ProductCategoryLookupModel>>> GetProductCategoriesAsync(CancellationToken cancellationToken)
		{
			// Each dictionary entry becomes a model: for example, key 3 with value Drinks gives Id
			// 3 and Description Drinks. A null response yields an empty list. The Select is lazy,
			// so the conversion runs when the caller enumerates it.
			return (await _requestHandler.ExecuteAsync(GetProductCategoriesRequestInfo(), cancellationToken))
				.Map(response => response?.Select(x => new ProductCategoryLookupModel { Id = x.Key, Description = x.Value }) ?? new List<ProductCategoryLookupModel>().AsReadOnly());
		}

		public async Task<ServiceResult<IEnumerable<ProductMasterCategoryModel>>> GetMasterCategoriesAsync(TagFilterArgs filterArgs, PagingArgs pagingArgs, CancellationToken cancellationToken)
		{
			// Applies the same reduction as the paged product lookup, returning Items or an empty
			// read-only list.
			return (await _requestHandler.ExecuteAsync(GetMasterCategoriesRequestInfo(filterArgs, pagingArgs), cancellationToken))
				.Map(response => response?.Items ?? new List<ProductMasterCategoryModel>().AsReadOnly());
		}

		public async Task<ServiceResult<ProductRestrictionsResponse>> GetProductRestrictionsAsync(int locationNo, DateTime dateToCheck, CancellationToken cancellationToken)
		{
			return await _requestHandler.ExecuteAsync(GetProductRestrictionsRequestInfo(locationNo, dateToCheck), cancellationToken);
		}
	}
}
