/*
 * Adds a menu flow to the logged-in member's favourites through the favourite-combos service, then
 * appends the saved favourite to the list held by FavouriteMenuFlowsSubject.
 * AddFavouriteMenuFlowAsync builds the request from the menu flow and the member id, and passes it
 * to the base RunAsync with the menu flow as the argument. The overrides are the base assignment's
 * hooks. TryGetResponse decides whether the service result counts as a success.
 * ConvertPayloadToModelAsync turns the returned payload into the next subject value. The subject's
 * initial model is an empty read-only list, given to the base constructor.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.OrderingModule.Assignments;

public class AddFavouriteMenuFlowAssignment : TransparentServiceAssignment<FavouriteMenuFlowsSubject,
    IReadOnlyCollection<NorratecFavoriteMenuFlow>, MemberFavouriteComboModel, SolbeLioMenuFlow>
{
    #region Declarations

    private readonly IFavouriteCombosService _favouriteComboService;
    /// <summary>
    /// Supplies the login check and the member id used to build the request.
    /// </summary>
    private readonly SolbeLioMemberSubject _memberSubject;

    #endregion

    #region Constructors

    public AddFavouriteMenuFlowAssignment(FavouriteMenuFlowsSubject subject, IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IFavouriteCombosService favouriteComboService, SolbeLioMemberSubject memberSubject) :
        base(subject, Enumerable.Empty<NorratecFavoriteMenuFlow>().ToReadOnlyList(), requestHandler,
            serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _favouriteComboService = favouriteComboService;
        _memberSubject = memberSubject;
    }

    #endregion

    #region Public Methods

    public async Task AddFavouriteMenuFlowAsync(SolbeLioMenuFlow menuFlow)
    {
        // With no logged-in member, no request is sent and the subject is left unchanged, yet the
        // returned task still completes normally.
        if (!_memberSubject.Value.IsMemberLogged())
        {
            return;
        }

        // The member id is read when the call is made, so a favourite is stored under whoever is
        // logged in at that moment.
        await RunAsync(
            _favouriteComboService.GetSetFavouriteComboRequestInfo(
                menuFlow.ToMemberFavouriteComboModel(_memberSubject.Value.Id)), menuFlow);
    }

    #endregion

    #region Assignment

    protected override Result<MemberFavouriteComboModel, Error> TryGetResponse(
        ServiceResult<MemberFavouriteComboModel> serviceResult)
    {
        // A result that reports success but has a null response is also a failure, so the payload
        // handed on is never null.
        if (!serviceResult.IsSuccess || serviceResult.Response == null)
        {
            return Result<MemberFavouriteComboModel, Error>.Failure;
        }

        return serviceResult.Response;
    }

    protected override ValueTask<IReadOnlyCollection<NorratecFavoriteMenuFlow>> ConvertPayloadToModelAsync(
        MemberFavouriteComboModel payload, SolbeLioMenuFlow argument, CancellationToken cancellationToken,
        bool forceRefresh)
    {
        // Mutates the caller's menu flow, linking it to the newly saved favourite.
        argument.FavoriteMenuFlow = new NorratecFavoriteMenuFlow(payload);

        // Copies the current list and appends to the copy. Nothing checks for duplicates, so
        // adding the same menu flow twice gives two entries.
        var list = Subject.Value.ToList();

        list.Add(argument.FavoriteMenuFlow);

        // No asynchronous work happens here, so an already completed ValueTask is returned.
        return ValueTask.FromResult<IReadOnlyCollection<NorratecFavoriteMenuFlow>>(list.ToReadOnlyList());
    }

    #endregion
}
