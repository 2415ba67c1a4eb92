/*
 * Removes a product from the member's favourites on the backend and, once the backend confirms,
 * drops it from the shared favourite-products collection. DeleteFavouriteProductAsync sends a
 * delete request keyed by the product's favourite id through the base RunAsync. TryGetResponse
 * turns a false body into failure. ConvertPayloadToModelAsync builds the subject's next list from
 * a copy of its value minus the product's favourite, then unlinks the favourite from the product.
 */
using ApiService.Common.DTO;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.Product;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.OrderingModule.Assignments;

#region << Usings >>

#endregion

/// <summary>
///     Concrete implementation of a transparent service assignment for direct backend services.
/// </summary>
public class DeleteFavouriteProductAssignment
    : TransparentServiceAssignment<FavouriteProductsSubject, IReadOnlyCollection<NorratecFavoriteProduct>, bool, SolbeLioProduct>
{
    #region << Fields >>

    private readonly IFavouriteItemService _favouriteItemService;

    #endregion

    #region << Constructors >>

    public DeleteFavouriteProductAssignment(FavouriteProductsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper, IFavouriteItemService favouriteItemService) : base(subject,
        Enumerable.Empty<NorratecFavoriteProduct>().ToReadOnlyList(), requestHandler,
        serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _favouriteItemService = favouriteItemService;
    }

    #endregion

    #region << Methods >>

    public async Task DeleteFavouriteProductAsync(SolbeLioProduct product)
    {
        // Checks both the record and its id. A product whose favourite has a null id is also
        // skipped, since there is no key to send.
        if (product.FavoriteProduct?.FavoriteProductId is null)
        {
            return;
        }

        // The id comes from the record that AddFavouriteProductAssignment attached to this
        // product.
        var requestInfo = _favouriteItemService.GetDeleteFavouriteItemRequestInfo(product.FavoriteProduct.FavoriteProductId);

        await RunAsync(requestInfo, product);
    }

    protected override Result<bool, Error> TryGetResponse(ServiceResult<bool> serviceResult)
    {
        // A successful call that returns false still counts as failure, so it is reported the same
        // way as an error.
        if (!serviceResult.IsSuccess || !serviceResult.Response)
        {
            return Result<bool, Error>.Failure;
        }

        return serviceResult.Response;
    }

    protected override ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?> ConvertPayloadToModelAsync(bool payload, SolbeLioProduct argument, CancellationToken cancellationToken, bool forceRefresh = false)
    {
        var newFavoriteProducts = Subject.Value.ToList();

        // The null-forgiving operator rests on the guard in DeleteFavouriteProductAsync. Removal
        // uses the element type's equality; if nothing matches, the list is returned unchanged.
        // Only the first match is removed, so duplicates leave one copy behind.
        newFavoriteProducts.Remove(argument.FavoriteProduct!);

        // Cleared after Remove, which still needs the reference, so the product no longer reads as
        // favourite.
        argument.FavoriteProduct = null;

        return new ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?>(newFavoriteProducts.ToReadOnlyList());
    }

    #endregion
}
