/*
 * Wraps the platform Sign in with Apple service. Availability is fixed once at construction, and a
 * successful sign-in is followed by reloading the member profile before success is reported.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using NORRATEC.Interfaces;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services
{
	public sealed class SolbeLioSignWithAppleService : BaseService, ISolbeLioSignWithAppleService
	{
		private readonly ISignWithAppleService _signWithAppleService;
		private readonly ISolbeLioMemberService _solbeLioMemberService;
		public bool IsSignWithAppleAvailable { get; }

		public SolbeLioSignWithAppleService(
			IMitarelLogger logger, 
			IMitarelInternetConnectionHelper internetConnectionHelper, 
			ISignWithAppleService signWithAppleService, 
			ISolbeLioMemberService solbeLioMemberService,
			ISolbeLioInstanceSettings instanceSettings, 
			IRequestHandler requestHandler
		)
			: base(logger, internetConnectionHelper, requestHandler)
		{
			_solbeLioMemberService = solbeLioMemberService;
			_signWithAppleService = signWithAppleService;

			// Computed only here, so it is true only when both the instance setting and the
			// platform service allowed it at construction time; later changes to either are not
			// seen.
			IsSignWithAppleAvailable = instanceSettings.IsSignWithAppleEnabled && _signWithAppleService.IsSignWithAppleAvailable;
		}

		public async Task<bool> SignInWithAppleAsync()
		{
			return await SecureRunAsync(InternalSignInWithAppleAsync, false);
		}

		private async Task<bool> InternalSignInWithAppleAsync()
		{
			bool result = await _signWithAppleService.SignWithAppleAsync();
			if (result)
			{
				// Passes true as the second argument, unlike sign-up, which passes false; the
				// member result itself is not checked.
				await _solbeLioMemberService.GetMemberAsync(CancellationToken.None, true);
				return true;
			}

			return false;
		}
	}
}
