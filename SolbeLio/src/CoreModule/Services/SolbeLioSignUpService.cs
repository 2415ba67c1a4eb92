/*
 * Drives phone-based sign-up in three steps: sending a temporary code to a mobile number,
 * validating the code the user enters, and registering the member. Each public method wraps its
 * private worker in SecureRunAsync from BaseService, and the boolean methods pass false as its
 * second argument. Registration builds the sign-up request from the NewSolbeLioMember. Only after
 * the server accepts it does the service log analytics, trigger the confirmation email, store the
 * logged user and load the member profile.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services
{
	public class SolbeLioSignUpService : BaseService, ISolbeLioSignUpService
	{
		private readonly IAuthService _authService;
		private readonly IMemberService _memberService;
		private readonly IAsyncHelper _asyncHelper;
		private readonly ISolbeLioAuthService _solbeLioAuthService;
		private readonly ISolbeLioMemberService _solbeLioMemberService;
		private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
		
		public SolbeLioSignUpService(
			IMitarelLogger logger,
			IMitarelInternetConnectionHelper internetConnectionHelper,
			IRequestHandler requestHandler,
			IAuthService authService,
			IMemberService memberService,
			IAsyncHelper asyncHelper,
			ISolbeLioAuthService solbeLioAuthService,
			ISolbeLioMemberService solbeLioMemberService,
			IMitarelAnalyticsService mitarelAnalyticsService) : base(logger, internetConnectionHelper, requestHandler)
		{
			_authService = authService;
			_memberService = memberService;
			_asyncHelper = asyncHelper;
			_solbeLioAuthService = solbeLioAuthService;
			_solbeLioMemberService = solbeLioMemberService;
			_mitarelAnalyticsService = mitarelAnalyticsService;
		}

		public async Task SendVerificationCodeAsync(string mobileNumber, int phoneNumberCountryId, CancellationToken cancellationToken)
		{
			await SecureRunAsync(async () => await InternalSendVerificationCodeAsync(mobileNumber, phoneNumberCountryId));
		}
		
		public async Task<bool> VerifyCodeAsync(string code, string mobileNumber, int? phoneNumberCountryPrefix, CancellationToken cancellationToken)
		{
			return await SecureRunAsync(async () => await InternalVerifyCodeAsync(code, mobileNumber, phoneNumberCountryPrefix), false);
		}
		
		public async Task<bool> RegisterMemberAsync(NewSolbeLioMember newMember, CancellationToken cancellationToken)
		{
			return await SecureRunAsync(async () => await InternalRegisterMemberAsync(newMember, cancellationToken), false);
		}
		
		/// <summary>
		/// The code is requested by country id, while InternalVerifyCodeAsync identifies the same
		/// phone by a nullable country prefix, so a caller must hold both values for one number.
		/// </summary>
		private async Task InternalSendVerificationCodeAsync(string mobileNumber, int phoneNumberCountryId)
		{
			var request = new PhoneTemporaryCodeRequest
			{
				PhoneNumber = mobileNumber,
				PhoneNumberCountryId = phoneNumberCountryId
			};

			await _authService.CreateTemporaryCodeAsync(request);
		}
		
		private async Task<bool> InternalVerifyCodeAsync(string code, string mobileNumber, int? phoneNumberCountryPrefix)
		{
			var request = new PhoneTemporaryCodeValidationRequest
			{
				PhoneNumber = mobileNumber,
				PhoneNumberCountryPrefix = phoneNumberCountryPrefix,
				Token = code
			};

			var result = await _authService.ValidateTemporaryCodeAsync(request);
			// Both conditions are required, so a failed call, or a successful one whose Response
			// is false, yields false.
			return result.IsSuccess && result.Response;
		}
		
		private async Task<bool> InternalRegisterMemberAsync(NewSolbeLioMember newMember, CancellationToken cancellationToken)
		{
			// Name, contact, password, marketing choice and phone verification fields come from
			// newMember, while the validation and consent flags below are always sent as true.
			var request = new MemberSignUpRequestModel
			{
				MemberName = newMember.FirstName,
				MemberSurname = newMember.LastName,
				Birthday = newMember.Birthday,
				Email = newMember.EmailAddress,
				Password = newMember.Password,
				MobilePhone = newMember.MobileNumber,
				ReceivePromoAllowed = newMember.IsMarketingAllowed,
				IsMobileValidated = true,
				IsOnlineRegistered = true,
				IsTermsAndConditionsAccepted = true,
				IsPrivacyPolicyAccepted = true,
				IsUserAgreementAccepted = true,
				MobilePhoneCountryId = newMember.MobilePhoneCountryId,
				PartialMemberId = newMember.PartialMemberId,
				MobilePhoneVerificationCode = newMember.MobilePhoneVerificationCode
			};
			
			var response = await _memberService.AddMemberAsync(request);
			// A rejected request returns false before any side effect, so nothing is logged,
			// emailed or stored.
			if (!response.IsSuccess)
			{
				return false;
			}
			
			_mitarelAnalyticsService.LogEvent(new SignUpMitarelAnalyticsEvent());

			// Not awaited, so a failure or delay in resending the confirmation email does not
			// change the result or hold up the steps below.
			_asyncHelper.FireTaskAndForget(() => _memberService.ResendMemberEmailConfirmationAsync(newMember.EmailAddress));

			// Stores the server's response together with the mobile number, country id and
			// password taken from the sign-up form.
			await _solbeLioAuthService.SaveLoggedUserAsync(response.Response, newMember.MobileNumber, newMember.MobilePhoneCountryId, newMember.Password);

			// The fetched member is discarded here, and this call's result does not affect the
			// returned true.
			await _solbeLioMemberService.GetMemberAsync(cancellationToken, false);
			
			return true;
		}
	}
}
