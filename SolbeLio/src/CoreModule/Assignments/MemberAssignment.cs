/*
 * Fetches the signed-in member's profile through the member service. It offers an observable entry
 * point and an awaitable one, and both pass the same request info to the base run methods. Every
 * service result first goes through TryGetResponse, which may start a background sign-out and then
 * defers to the base class. A non-null payload is combined with the logged user type and the app
 * settings into a SolbeLioMember.
 */
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using ApiService.DTO.Member;
using MITAREL.Core.Abstractions.Interfaces;
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using ApiService.Interfaces;
using System.Reactive.Linq;
using MITAREL.Agnostics.Abstractions.Flow;
using ApiService.Common.DTO;
using ApiService.Core.Assignments;
using ApiService.Common.Enums;
using MITAREL.Core.Abstractions.Enums;
using ApiService.Core.Authentication.Enums;
using MITAREL.Agnostics.Abstractions.Extensions;


namespace SolbeLio.CoreModule.Assignments;

/// <summary>
/// Loads the signed-in member's profile and publishes it through SolbeLioMemberSubject. Failed
/// calls can trigger a sign-out, so this assignment also drives session state.
/// </summary>
public sealed class MemberAssignment : ArgumentlessTransparentServiceAssignment<SolbeLioMemberSubject, SolbeLioMember, MemberAuthData>
{
    private readonly IMemberService _memberService;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
    private readonly ISolbeLioAuthService _solbeLioAuthService;
    private readonly IAsyncHelper _asyncHelper;

    /// <summary>
    /// Passes defaultValue: null to the base, so an empty payload produces a null member rather
    /// than a placeholder object.
    /// </summary>
    public MemberAssignment(
        SolbeLioMemberSubject subject,
        IRequestHandler requestHandler,
        IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        IMemberService memberService,
        ISolbeLioAppSettingsService solbeLioAppSettingsService,
        ISolbeLioAuthService solbeLioAuthService,
        IAsyncHelper asyncHelper) :
        base(
            subject,
            defaultValue: null,
            requestHandler,
            serviceAssignmentSemaphoreProvider,
            logger,
            norratecInternetConnectionHelper)
    {
        _memberService = memberService;
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        _solbeLioAuthService = solbeLioAuthService;
        _asyncHelper = asyncHelper;
    }

    /// <summary>
    /// Both GetMember and GetMemberAsync build fresh request info on each call and hand
    /// forceRefresh to the base unchanged.
    /// </summary>
    public IObservable<SolbeLioMember> GetMember(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return RunWithObservable(
           _memberService.GetCurrentUserRequestInfo(),
           cancellationToken,
           forceRefresh);
    }

    public async Task<SolbeLioMember> GetMemberAsync(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        return await RunAsync(
           _memberService.GetCurrentUserRequestInfo(),
           cancellationToken,
           forceRefresh);
    }

    protected override Result<MemberAuthData, Error> TryGetResponse(ServiceResult<MemberAuthData> serviceResult)
    {
        // Any failure except 404 Not Found, 400 Bad Request and 408 Request Timeout starts a
        // sign-out. For example, a 401 or 500 signs the user out, but a 404 does not, and a
        // successful result never does.
        if (!serviceResult.IsSuccess
            && serviceResult.ResponseCode != HttpResponseStatusCode.NotFound
            && serviceResult.ResponseCode != HttpResponseStatusCode.BadRequest
            && serviceResult.ResponseCode != HttpResponseStatusCode.RequestTimeout)
        {
            // The sign-out is not awaited, so the base result below is still returned while the
            // sign-out runs in the background.
            _asyncHelper.FireTaskAndForget(_solbeLioAuthService.SignOutAsync, AsyncMode.FireAndForget);
        }

        return base.TryGetResponse(serviceResult);
    }

    protected override async ValueTask<SolbeLioMember> ConvertPayloadToModelAsync(
        MemberAuthData payload,
        object argument,
        CancellationToken cancellationToken,
        bool forceRefresh)
    {
        // A null payload returns the default without calling the auth or settings services.
        if (payload is null)
        {
            return _defaultValue;
        }

        // The two lookups run one after the other. Only the settings call receives the
        // cancellation token.
        var authType = await _solbeLioAuthService.GetLoggedUserTypeAsync();

        var solbeLioLoyaltyAppModel = await _solbeLioAppSettingsService.GetAppSettingsAsync(cancellationToken);

        var solbeLioMember = new SolbeLioMember(
            payload,
            authType,
            solbeLioLoyaltyAppModel);

        return solbeLioMember;
    }
}
