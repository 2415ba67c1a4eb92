/*
 * Fetches the logged-in member's redeemable points and exposes them as a SolbeLioRedeemablePoints
 * value. The public methods hand IMemberService's redeemable-points request info to the inherited
 * RunWithObservable or RunAsync. ShouldCallApiAsync first checks the API info subject for the
 * PayByPoints feature and the member subject for a login. ConvertPayloadToModelAsync then copies
 * the payload value into the model.
 */
using ApiService.Services.Subjects;
using MITAREL.Core.Extensions;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using NORRATEC.Interfaces.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Extensions;

namespace SolbeLio.CoreModule.Assignments;

public sealed class SolbeLioRedeemablePointsAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioRedeemablePointsSubject, SolbeLioRedeemablePoints, RedeemablePoints>
{
    private readonly IMemberService _memberService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ApiInfoSubject _apiInfoSubject;

    public SolbeLioRedeemablePointsAssignment(
        SolbeLioRedeemablePointsSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IMemberService memberService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        ApiInfoSubject apiInfoSubject)
        : base(subject, new SolbeLioRedeemablePoints(0m), requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _memberService = memberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _apiInfoSubject = apiInfoSubject;
    }

    /// <summary>
    /// Observable form; subscribers get the result of the same request that
    /// GetRedeemablePointsAsync awaits.
    /// </summary>
    public IObservable<SolbeLioRedeemablePoints> GetRedeemablePoints(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(_memberService.GetRedeemablePointsRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    public async Task<SolbeLioRedeemablePoints> GetRedeemablePointsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(_memberService.GetRedeemablePointsRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(SolbeLioRedeemablePoints cachedData, object argument, RequestInfoBase<RedeemablePoints> requestInfo,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // Both the pay-by-points feature and a signed-in member are required; if either is missing
        // the API is skipped, whatever forceRefresh says.
        if (!_apiInfoSubject.Value.HasFeature(Feature.PayByPoints) || !_solbeLioMemberSubject.Value.IsMemberLogged())
            return new ValueTask<bool>(false);

        // The base implementation decides only when both checks pass, using the cached points and
        // forceRefresh.
        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<SolbeLioRedeemablePoints> ConvertPayloadToModelAsync(RedeemablePoints payload, object argument,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null payload maps to _defaultValue instead of throwing on payload.Value.
        if (payload is null)
            return new ValueTask<SolbeLioRedeemablePoints>(_defaultValue);

        // payload.Value is passed to the model constructor with no conversion here.
        var redeemablePoints = new SolbeLioRedeemablePoints(payload.Value);
        return new ValueTask<SolbeLioRedeemablePoints>(redeemablePoints);
    }
}
