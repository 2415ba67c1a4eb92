/*
 * Fetches the logged-in member's wallet balance and exposes it as a SolbeLioMemberWalletBalance.
 * ObserveWalletBalance and GetWalletBalanceAsync hand IMemberService's account-balance request
 * info to the inherited RunWithObservable or RunAsync. ShouldCallApiAsync allows a request only
 * when the API info subject reports the JalriLor feature and a member is logged in.
 * ConvertPayloadToModelAsync keeps only AvailableBalance from the payload.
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

public class SolbeLioWalletBalanceAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioWalletBalanceSubject, SolbeLioMemberWalletBalance, MemberAccountBalanceModel>
{
    private readonly IMemberService _memberService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ApiInfoSubject _apiInfoSubject;

    public SolbeLioWalletBalanceAssignment(
        SolbeLioWalletBalanceSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IMemberService memberService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        ApiInfoSubject apiInfoSubject)
        : base(subject, new SolbeLioMemberWalletBalance(0m), requestHandler, serviceAssignmentSemaphoreProvider, logger, norratecInternetConnectionHelper)
    {
        _memberService = memberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _apiInfoSubject = apiInfoSubject;
    }

    /// <summary>
    /// Observable counterpart of GetWalletBalanceAsync, built from the same account-balance request
    /// info.
    /// </summary>
    public IObservable<SolbeLioMemberWalletBalance> ObserveWalletBalance(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(_memberService.GetAccountBalanceRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    public async Task<SolbeLioMemberWalletBalance> GetWalletBalanceAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(_memberService.GetAccountBalanceRequestInfo(), cancellationToken, forceRefresh: forceRefresh);
    }

    protected override ValueTask<bool> ShouldCallApiAsync(SolbeLioMemberWalletBalance cachedData, object argument, RequestInfoBase<MemberAccountBalanceModel> requestInfo,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // A missing JalriLor feature or no logged-in member stops the request, even with
        // forceRefresh set. The feature check runs first, so the member subject is not read when
        // the feature is absent.
        if (!_apiInfoSubject.Value.HasFeature(Feature.JalriLor) || !_solbeLioMemberSubject.Value.IsMemberLogged())
            return new ValueTask<bool>(false);

        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }

    protected override ValueTask<SolbeLioMemberWalletBalance> ConvertPayloadToModelAsync(MemberAccountBalanceModel payload, object argument,
        CancellationToken cancellationToken, bool forceRefresh)
    {
        // A null payload maps to _defaultValue instead of throwing when AvailableBalance is read.
        if (payload is null)
            return new ValueTask<SolbeLioMemberWalletBalance>(_defaultValue);

        // Only AvailableBalance is kept; any other fields of MemberAccountBalanceModel are
        // dropped.
        var walletBalance = new SolbeLioMemberWalletBalance(payload.AvailableBalance);
        return new ValueTask<SolbeLioMemberWalletBalance>(walletBalance);
    }
}
