/*
 * Loads the member's loyalty programs, wraps them as SolbeLioLoyaltyProgram sorted by
 * DisplayOrder, and exposes them as an observable or as one awaited result. Requests only go out
 * for a logged-in member, and in that case the base's own check decides. After conversion, image
 * loading for the same program objects is started through the async helper without being awaited
 * in this class.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Assignments;

public sealed class LoyaltyProgramsAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioLoyaltyProgramsSubject, IReadOnlyCollection<SolbeLioLoyaltyProgram>, IEnumerable<LoyaltyProgramBusinessModel>>
{
    private readonly IMemberService _memberService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioImageService _solbeLioImageService;
    private readonly IAsyncHelper _asyncHelper;

    public LoyaltyProgramsAssignment(
        SolbeLioLoyaltyProgramsSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IMemberService memberService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        ISolbeLioImageService solbeLioImageService,
        IAsyncHelper asyncHelper) : base(subject, null, requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _memberService = memberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _solbeLioImageService = solbeLioImageService;
        _asyncHelper = asyncHelper;
    }

    /// <summary>
    /// The public methods are declared with IEnumerable, a wider type than the read-only collection
    /// the conversion produces.
    /// </summary>
    public IObservable<IEnumerable<SolbeLioLoyaltyProgram>> GetLoyaltyPrograms(CancellationToken cancellationToken, bool forceRefresh = false) =>
        RunWithObservable(_memberService.GetLoyaltyProgramsRequestInfo(), cancellationToken, forceRefresh);

    public async Task<IEnumerable<SolbeLioLoyaltyProgram>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken, bool forceRefresh = false) =>
        await RunAsync(_memberService.GetLoyaltyProgramsRequestInfo(), cancellationToken, forceRefresh);

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<SolbeLioLoyaltyProgram> cachedData, object argument, RequestInfoBase<IEnumerable<LoyaltyProgramBusinessModel>> requestInfo, CancellationToken cancellationToken, bool forceRefresh)
    {
        // Without a logged-in member the API is never called; with one, the base's check decides.
        if (_solbeLioMemberSubject.Value.IsMemberLogged())
        {
            return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
        }

        return ValueTask.FromResult(false);
    }

    protected override ValueTask<IReadOnlyCollection<SolbeLioLoyaltyProgram>> ConvertPayloadToModelAsync(IEnumerable<LoyaltyProgramBusinessModel> payload, object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null or empty payload returns the default value, so neither the mapping nor the image
        // request below runs for it.
        if (payload.IsNullOrEmpty())
        {
            return ValueTask.FromResult(_defaultValue);
        }

        // Sorts in ascending DisplayOrder after wrapping, e.g. 3, 1, 2 becomes 1, 2, 3. OrderBy
        // keeps the payload order for equal values.
        var loyaltyPrograms = payload.Select(loyaltyProgram => new SolbeLioLoyaltyProgram(loyaltyProgram)).OrderBy(program => program.DisplayOrder).ToReadOnlyList();
        // The image service gets the same list that is returned, so any images it sets on these
        // objects land on the returned models. CancellationToken.None keeps it from being tied to
        // this call's token.
        _asyncHelper.FireTaskAndForget(() => _solbeLioImageService.GetLoyaltyProgramsImagesAsync(loyaltyPrograms, CancellationToken.None), mode: AsyncMode.Synchronous);

        // The explicit type argument presents the list as the IReadOnlyCollection the base
        // expects.
        return ValueTask.FromResult<IReadOnlyCollection<SolbeLioLoyaltyProgram>>(loyaltyPrograms);
    }
}
