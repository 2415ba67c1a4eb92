/*
 * Adds a product to the logged-in member's favourites on the backend and, once that succeeds,
 * appends the returned favourite to the shared favourite-products collection.
 * AddFavouriteProductAsync builds a set-favourite request from the product and the member id, then
 * hands the request and the product to the base RunAsync. TryGetResponse rejects unsuccessful or
 * empty replies. ConvertPayloadToModelAsync links the new favourite to the product and builds the
 * subject's next list from a copy of its current value.
 */
using ApiService.Common.DTO;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.Product;
using SolbeLio.CoreModule.Extensions;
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
public class AddFavouriteProductAssignment
    : TransparentServiceAssignment<FavouriteProductsSubject, IReadOnlyCollection<NorratecFavoriteProduct>, MemberFavouriteItemModel, SolbeLioProduct>
{
    #region << Fields >>

    private readonly IFavouriteItemService _favouriteItemService;
    /// <summary>
    /// Holds the subject rather than a snapshot, so login state and member id are read fresh on
    /// each add.
    /// </summary>
    private readonly SolbeLioMemberSubject _memberSubject;

    #endregion

    #region << Constructors >>

    public AddFavouriteProductAssignment(FavouriteProductsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper, IFavouriteItemService favouriteItemService, SolbeLioMemberSubject memberSubject) :
        base(subject, Enumerable.Empty<NorratecFavoriteProduct>().ToReadOnlyList(), requestHandler,
            serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _favouriteItemService = favouriteItemService;
        _memberSubject = memberSubject;
    }

    #endregion

    #region << Methods >>

    public async Task AddFavouriteProductAsync(SolbeLioProduct product)
    {
        // Guests are skipped quietly: no request is sent, the subject is not touched and the task
        // completes normally.
        if (!_memberSubject.Value.IsMemberLogged())
        {
            return;
        }

        // The member id is read at call time, so the request belongs to whoever is logged in when
        // the add starts.
        var requestInfo = _favouriteItemService.GetSetFavouriteItemRequestInfo(product.ToMemberFavouriteItemModel(_memberSubject.Value.Id));

        // The product is passed as the argument so that ConvertPayloadToModelAsync receives it and
        // can attach the new favourite to it.
        await RunAsync(requestInfo, product);
    }

    protected override Result<MemberFavouriteItemModel, Error> TryGetResponse(ServiceResult<MemberFavouriteItemModel> serviceResult)
    {
        // A successful call with a null body also counts as failure, since
        // ConvertPayloadToModelAsync builds the favourite from that body.
        if (!serviceResult.IsSuccess || serviceResult.Response == null)
        {
            return Result<MemberFavouriteItemModel, Error>.Failure;
        }

        return serviceResult.Response;
    }

    protected override ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?> ConvertPayloadToModelAsync(MemberFavouriteItemModel payload, SolbeLioProduct argument, CancellationToken cancellationToken, bool forceRefresh = false)
    {
        // Changes the caller's product so it carries the backend's favourite record;
        // DeleteFavouriteProductAsync later reads FavoriteProductId from here.
        argument.FavoriteProduct = new NorratecFavoriteProduct(payload);

        // Copies the current collection instead of editing it, so the subject receives a new list;
        // with two favourites stored, the result has three. No duplicate check is made, so adding
        // the same product again appends another entry.
        var newFavoriteProducts = Subject.Value.ToList();

        newFavoriteProducts.Add(argument.FavoriteProduct);

        return new ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?>(newFavoriteProducts.ToReadOnlyList());
    }

    #endregion
}
