/*
 * Fetches the member's discount-dollar balance and accrual info and wraps them in a
 * SolbeLioMemberDiscountDollars. Requests depend on two other subjects: the API info must have the
 * DiscountDollars feature, and the member subject must hold a logged-in member. If either check
 * fails, no call is made. A payload whose accrual info has zero required points or zero dollars to
 * earn yields the null default.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using NORRATEC.Interfaces.Enums;
using MITAREL.Agnostics.Abstractions.Interfaces;
using ApiService.Core.Assignments;
using MITAREL.Common.Abstractions.Interfaces;
using ApiService.Services.Subjects;

namespace SolbeLio.CoreModule.Assignments;

public class SolbeLioMemberDiscountDollarsAssignment :
    ArgumentlessTransparentServiceAssignment<SolbeLioMemberDiscountDollarsSubject, SolbeLioMemberDiscountDollars, MemberDiscountDollarsModel>
{
    private readonly IMemberService _memberService;
    /// <summary>
    /// Read only for the login check, so the member must be published to this subject before
    /// discount dollars are requested.
    /// </summary>
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ApiInfoSubject _apiInfoSubject;

    public SolbeLioMemberDiscountDollarsAssignment(
        SolbeLioMemberDiscountDollarsSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IMemberService memberService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        ApiInfoSubject apiInfoSubject) :
        base(
        subject,
        defaultValue: null,
        requestHandler,
        serviceAssignmentSemaphoreProvider,
        logger,
        norratecInternetConnectionHelper)
    {
        _memberService = memberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _apiInfoSubject = apiInfoSubject;
    }

    public IObservable<SolbeLioMemberDiscountDollars> GetMemberDiscountDollars(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(_memberService.GetDiscountDollarsRequestInfo(),
             cancellationToken,
             forceRefresh);
    }

    public async Task<SolbeLioMemberDiscountDollars> GetMemberDiscountDollarsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(
            _memberService.GetDiscountDollarsRequestInfo(),
            cancellationToken,
            forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(SolbeLioMemberDiscountDollars cachedData,
        object argument,
        ApiService.Core.Models.RequestInfoBase<MemberDiscountDollarsModel> requestInfo,
        CancellationToken cancellationToken,
        bool forceRefresh)
    {
        // Either check alone blocks the request. For example, with the feature on but no logged-in
        // member the result is false, even when forceRefresh is true.
        if (!_apiInfoSubject.Value!.HasFeature(Feature.DiscountDollars) ||
            !_solbeLioMemberSubject.Value.IsMemberLogged())
        {
            return ValueTask.FromResult(false);
        }

        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<SolbeLioMemberDiscountDollars> ConvertPayloadToModelAsync(MemberDiscountDollarsModel payload,
        object argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // A zero in either accrual field discards the whole payload. For example, RequiredPoints
        // 100 with DollarsToBeEarned 0 returns null even when Balance is not zero.
        if (payload is null ||
            (payload.AccrualInfo.RequiredPoints == decimal.Zero ||
            payload.AccrualInfo.DollarsToBeEarned == decimal.Zero))
        {
            return ValueTask.FromResult(_defaultValue);
        }

        // Passes the balance and accrual info through without changing them.
        return ValueTask.FromResult(new SolbeLioMemberDiscountDollars(payload.Balance, payload.AccrualInfo));
    }
}
