/*
 * Loads the member's favourite items for one location and publishes them as the favourite-products
 * collection. GetFavouriteProductsAsync builds the request and runs it through the base with a
 * cancellation token and a force-refresh flag. ShouldCallApiAsync stops guests from reaching the
 * API and otherwise defers to the base. ConvertPayloadToModelAsync wraps each returned item model,
 * with null or empty replies mapping to _defaultValue. AddFavouriteProductAssignment and
 * DeleteFavouriteProductAssignment change the same subject's list that this class fills.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.Product;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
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
public class FavouriteProductsAssignment
    : TransparentServiceAssignment<FavouriteProductsSubject, IReadOnlyCollection<NorratecFavoriteProduct>, IEnumerable<MemberFavouriteItemModel>, SolbeLioProduct>
{
    #region << Fields >>

    private readonly IFavouriteItemService _favouriteItemService;
    /// <summary>
    /// Read only in ShouldCallApiAsync, to gate the request on login state.
    /// </summary>
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;

    #endregion

    #region << Constructors >>

    public FavouriteProductsAssignment(FavouriteProductsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper, IFavouriteItemService favouriteItemService, SolbeLioMemberSubject solbeLioMemberSubject) :
        base(subject, Enumerable.Empty<NorratecFavoriteProduct>().ToReadOnlyList(), requestHandler,
            serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _favouriteItemService = favouriteItemService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
    }

    #endregion

    #region << Methods >>

    /// <summary>
    /// Returns what the base RunAsync produces. When the member is not logged in, no request is
    /// made.
    /// </summary>
    public async Task<IReadOnlyCollection<NorratecFavoriteProduct>> GetFavouriteProductsAsync(CancellationToken cancellationToken, int locationNo, bool forceRefresh = false)
    {
        // The request varies only by location number; no member id is passed here.
        var requestInfo = _favouriteItemService.GetFavoriteItemsRequestInfo(locationNo: locationNo);

        return await RunAsync(requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<NorratecFavoriteProduct>? cachedData,
        SolbeLioProduct? argument,
        RequestInfoBase<IEnumerable<MemberFavouriteItemModel>> requestInfo,
        CancellationToken cancellationToken,
        bool forceRefresh = false)
    {
        // The guest check runs before the base decision, so neither cached data nor forceRefresh
        // can trigger a request for a guest.
        if (!_solbeLioMemberSubject.Value.IsMemberLogged())
        {
            return new ValueTask<bool>(false);
        }

        // For a logged-in member, whether cached data is reused or a refresh is forced is decided
        // by the base.
        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?> ConvertPayloadToModelAsync(IEnumerable<MemberFavouriteItemModel> payload, SolbeLioProduct argument, CancellationToken cancellationToken, bool forceRefresh = false)
    {
        // Null and empty replies both return _defaultValue instead of building an empty list.
        if (payload.IsNullOrEmpty())
        {
            return new ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?>(_defaultValue);
        }

        // Produces one favourite per item model, keeping the reply's order; for example, four
        // items give four favourites. The fetched favourites are not linked to any product object
        // here.
        return new ValueTask<IReadOnlyCollection<NorratecFavoriteProduct>?>(payload.Select(item => new NorratecFavoriteProduct(item)).ToReadOnlyList());
    }
    #endregion
}
