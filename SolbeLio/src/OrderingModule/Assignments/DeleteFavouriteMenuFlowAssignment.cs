/*
 * Removes a menu flow from the member's favourite combos on the backend and, once the backend
 * confirms, drops it from the shared favourite-menu-flows collection. DeleteFavouriteMenuFlowAsync
 * sends a delete request keyed by the menu flow's favourite id through the base RunAsync.
 * TryGetResponse accepts only a successful reply whose body is true. ConvertPayloadToModelAsync
 * then builds a copy of the subject's list without that item and clears the menu flow's favourite
 * link.
 */
using ApiService.Common.DTO;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.MenuFlow;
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
public class DeleteFavouriteMenuFlowAssignment
    : TransparentServiceAssignment<FavouriteMenuFlowsSubject, IReadOnlyCollection<NorratecFavoriteMenuFlow>, bool, SolbeLioMenuFlow>
{
    #region << Fields >>

    private readonly IFavouriteCombosService _favouriteComboService;

    #endregion

    #region << Constructors >>

    public DeleteFavouriteMenuFlowAssignment(FavouriteMenuFlowsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper, IFavouriteCombosService favouriteComboService) : base(subject,
        Enumerable.Empty<NorratecFavoriteMenuFlow>().ToReadOnlyList(), requestHandler,
        serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _favouriteComboService = favouriteComboService;
    }

    #endregion

    #region << Methods >>

    public async Task DeleteFavouriteMenuFlowAsync(SolbeLioMenuFlow menuFlow)
    {
        // A menu flow with no favourite record has nothing to delete, so no request is sent.
        // Unlike the add and fetch paths, this path makes no login check.
        if (menuFlow.FavoriteMenuFlow == null)
        {
            return;
        }

        var requestInfo = _favouriteComboService.GetDeleteFavouriteComboRequestInfo(menuFlow.FavoriteMenuFlow.FavoriteMenuFlowId);

        await RunAsync(requestInfo, menuFlow);
    }

    protected override Result<bool, Error> TryGetResponse(ServiceResult<bool> serviceResult)
    {
        // A false body is treated the same as a failed call, even when the transport reports
        // success.
        if (!serviceResult.IsSuccess || !serviceResult.Response)
        {
            return Result<bool, Error>.Failure;
        }

        return serviceResult.Response;
    }

    protected override ValueTask<IReadOnlyCollection<NorratecFavoriteMenuFlow>?> ConvertPayloadToModelAsync(bool payload, SolbeLioMenuFlow argument, CancellationToken cancellationToken, bool forceRefresh = false)
    {
        var newFavoriteMenuFlows = Subject.Value.ToList();

        // The null-forgiving operator relies on the early return in DeleteFavouriteMenuFlowAsync.
        // Remove matches by the element type's equality, so if no stored item equals this one, the
        // copy comes back unchanged.
        newFavoriteMenuFlows.Remove(argument.FavoriteMenuFlow!);

        // The link is cleared only after Remove, because the line above still needs the reference.
        // After this, the menu flow reads as not favourite.
        argument.FavoriteMenuFlow = null;

        return new ValueTask<IReadOnlyCollection<NorratecFavoriteMenuFlow>?>(newFavoriteMenuFlows.ToReadOnlyList());
    }
    #endregion
}
