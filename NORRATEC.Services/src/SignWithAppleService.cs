/*
 * Signs a user in with Apple in three steps. It gets the Apple account from the iOS service,
 * exchanges it with the backend through IAuthService, and saves the user with the returned tokens
 * through IAuthManager. It returns false without calling anything when the iOS service is absent
 * or unavailable or there is no internet. It also returns false when the backend reports failure,
 * or when any step throws, which is logged. True means the user and tokens were saved.
 */
using System;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace NORRATEC.Services
{
	public class SignWithAppleService : ISignWithAppleService
	{
		private readonly IAuthService _authService;
		private readonly ISignWithAppleIosService _signWithAppleIosService;
		private readonly IMitarelLogger _logger;
		private readonly IAuthManager _authManager;
		private readonly IDeviceHelper _deviceHelper;

		/// <summary>
		/// A null iOS service counts as unavailable because the null-conditional gives null, which
		/// is not equal to true.
		/// </summary>
		public bool IsSignWithAppleAvailable => _signWithAppleIosService?.IsAvailable == true;

		public SignWithAppleService(
			IAuthService authService,
			IMitarelLogger logger,
			IAuthManager authManager,
			IDeviceHelper deviceHelper,
			ISignWithAppleIosService signWithAppleIosService)
		{
			_authService = authService;
			_logger = logger;
			_authManager = authManager;
			_deviceHelper = deviceHelper;
			_signWithAppleIosService = signWithAppleIosService;
		}

		public async Task<bool> SignWithAppleAsync()
		{
			if (!IsSignWithAppleAvailable || !_deviceHelper.HasInternet)
				return false;

			try
			{
				var appleAccount = await _signWithAppleIosService.SignWithAppleAsync();
				// All five Apple account fields, including the name parts, go to the backend.
				var signWithAppleResult = await _authService.SignWithAppleAsync(
					new SignWithAppleRequest(
						appleAccount.Email,
						appleAccount.Name,
						appleAccount.FamilyName,
						appleAccount.Token,
						appleAccount.UserId));

				if (!signWithAppleResult.IsSuccess)
					return false;

				// Only the user id and email are kept locally. The name parts are not stored with
				// the user.
				var appleUser = new AppleUser(appleAccount.UserId, appleAccount.Email);
				var authData = new AuthData(
					signWithAppleResult.Response.AccessToken,
					signWithAppleResult.Response.RefreshToken);

				await _authManager.SaveLoggedUserAsync(appleUser, authData);

				return true;
			}
			catch (Exception exception)
			{
				_logger.Error(exception);
				return false;
			}
		}
	}
}
