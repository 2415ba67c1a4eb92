/*
 * Loads the member's favourite combos for one location and publishes them as the
 * favourite-menu-flows collection. GetFavouriteMenuFlowsAsync builds the request and runs it
 * through the base with a cancellation token and a force-refresh flag. ShouldCallApiAsync blocks
 * the call for guests and otherwise leaves the decision to the base. ConvertPayloadToModelAsync
 * wraps each returned combo model, and a null or empty reply maps to _defaultValue.
 * DeleteFavouriteMenuFlowAssignment edits the same subject's list that this class fills.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models.MenuFlow;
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
public class FavouriteMenuFlowsAssignment
    : TransparentServiceAssignment<FavouriteMenuFlowsSubject, IReadOnlyCollection<NorratecFavoriteMenuFlow>, IEnumerable<MemberFavouriteComboModel>, SolbeLioMenuFlow>
{
    #region << Fields >>

    private readonly IFavouriteCombosService _favouriteComboService;
    /// <summary>
    /// Consulted only in ShouldCallApiAsync to decide whether a request may be sent at all.
    /// </summary>
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;

    #endregion

    #region << Constructors >>

    public FavouriteMenuFlowsAssignment(FavouriteMenuFlowsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper, IFavouriteCombosService favouriteComboService, SolbeLioMemberSubject solbeLioMemberSubject) :
        base(subject, Enumerable.Empty<NorratecFavoriteMenuFlow>().ToReadOnlyList(), requestHandler,
            serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _favouriteComboService = favouriteComboService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
    }

    #endregion

    #region << Methods >>

    /// <summary>
    /// The result is whatever the base RunAsync yields. For a guest no request is made, because
    /// ShouldCallApiAsync returns false.
    /// </summary>
    public async Task<IReadOnlyCollection<NorratecFavoriteMenuFlow>> GetFavouriteMenuFlowsAsync(CancellationToken cancellationToken, int locationNo, bool forceRefresh = false)
    {
        // Only the location number shapes this request; no member id is passed here.
        var requestInfo = _favouriteComboService.GetFavoriteCombosRequestInfo(locationNo: locationNo);

        return await RunAsync(requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<NorratecFavoriteMenuFlow>? cachedData,
        SolbeLioMenuFlow? argument,
        RequestInfoBase<IEnumerable<MemberFavouriteComboModel>> requestInfo,
        CancellationToken cancellationToken,
        bool forceRefresh = false)
    {
        // Returning false before the base is consulted means cached data and forceRefresh are
        // never weighed for a guest, so even a forced refresh sends nothing.
        if (!_solbeLioMemberSubject.Value.IsMemberLogged())
        {
            return new ValueTask<bool>(false);
        }

        // For a logged-in member, how cached data and forceRefresh decide the call is up to the
        // base.
        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<IReadOnlyCollection<NorratecFavoriteMenuFlow>?> ConvertPayloadToModelAsync(IEnumerable<MemberFavouriteComboModel> payload, SolbeLioMenuFlow argument, CancellationToken cancellationToken, bool forceRefresh = false)
    {
        // A null and an empty reply both give _defaultValue rather than a new empty list.
        if (payload.IsNullOrEmpty())
        {
            return new ValueTask<IReadOnlyCollection<NorratecFavoriteMenuFlow>?>(_defaultValue);
        }

        // Produces one favourite per model, in reply order; for example, three combos give three
        // items.
        return new ValueTask<IReadOnlyCollection<NorratecFavoriteMenuFlow>?>(payload.Select(item => new NorratecFavoriteMenuFlow(item)).ToReadOnlyList());
    }
    #endregion
}
