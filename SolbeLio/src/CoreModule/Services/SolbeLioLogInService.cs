/*
 * Logs a member in with a mobile number, phone country id and password. The shared auth service
 * gets a mobile-phone login request, and only if it succeeds does the code continue: the response
 * and the credentials go to the SolbeLio auth service, the member is fetched with its refresh flag
 * set, and a login analytics event is logged. The public entry point runs this work through the
 * base class's SecureRunAsync with false as the fallback value, so callers get a plain bool.
 */
using System;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services;

public class SolbeLioLogInService : BaseService, ISolbeLioLogInService
{
	private readonly ISolbeLioAuthService _solbeLioAuthService;
	private readonly IAuthService _authService;
	private readonly ISolbeLioMemberService _solbeLioMemberService;
	private readonly IMitarelAnalyticsService _mitarelAnalyticsService;

	public SolbeLioLogInService(IMitarelLogger logger,
		IMitarelInternetConnectionHelper internetConnectionHelper,
		IRequestHandler requestHandler,
		ISolbeLioAuthService solbeLioAuthService,
		IAuthService authService,
		ISolbeLioMemberService solbeLioMemberService,
		IMitarelAnalyticsService mitarelAnalyticsService)
		: base(logger, internetConnectionHelper, requestHandler)
	{
		_solbeLioAuthService = solbeLioAuthService;
		_authService = authService;
		_solbeLioMemberService = solbeLioMemberService;
		_mitarelAnalyticsService = mitarelAnalyticsService;
	}

	public async Task<bool> LogInAsync(string mobileNumber, int mobilePhoneCountryId, string password, System.Threading.CancellationToken cancellationToken)
		=> await SecureRunAsync(() => InternalLogInAsync(mobileNumber, mobilePhoneCountryId, password, cancellationToken), false);

	private async Task<bool> InternalLogInAsync(string mobileNumber, int mobilePhoneCountryId, string password, System.Threading.CancellationToken cancellationToken)
	{
		ServiceResult<MemberLoginResponse> result = await _authService.LoginMemberAsync(new MemberLoginRequest
		{
			Login = mobileNumber,
			Password = password,
			LoginType = MemberLoginType.MobilePhoneBasedLogin,
			MobilePhoneCountryId = mobilePhoneCountryId
		});

		// A failed login returns false before anything is saved or fetched and before the
		// analytics event is logged.
		if (!result.IsSuccess)
		{
			return false;
		}

		// The response is saved with the mobile number, country id and password before the member
		// fetch on the next line runs; the fetched member is not kept or returned here.
		await _solbeLioAuthService.SaveLoggedUserAsync(result.Response, mobileNumber, mobilePhoneCountryId, password);
		await _solbeLioMemberService.GetMemberAsync(cancellationToken, true);

		_mitarelAnalyticsService.LogEvent(new LoginMitarelAnalyticsEvent());

		return true;
	}
}
