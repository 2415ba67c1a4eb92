/*
 * Logs a stored user back in by picking a sign-in path from the user's type: stored credentials
 * for task members, Facebook for social media members, and the Apple flow for Apple users. When
 * the chosen path returns false, the service signs the user out and then shows a session-expired
 * error toast without waiting for it, so false is returned promptly. Every external call here uses
 * CancellationToken.None, so these logins cannot be cancelled from this class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using ApiService.Services;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;

namespace SolbeLio.CoreModule.Services
{
	public sealed class SolbeLioSessionService : TaskApiSessionServiceBase
	{
		private readonly INotificationToasterManager _notificationToasterManager;
		private readonly ISolbeLioAuthService _solbeLioAuthService;
		private readonly ISolbeLioLogInService _solbeLioLogInService;
		private readonly IFacebookLoginService _facebookLoginService;
		private readonly ISolbeLioSignWithAppleService _solbeLioSignWithAppleService;
		
		public SolbeLioSessionService(
			IMitarelLogger logger,
			IMitarelInternetConnectionHelper internetConnectionHelper,
			IRequestHandler requestHandler,
			IAuthManager authManager,
			IAuthService authService,
			INotificationToasterManager notificationToasterManager,
			ISolbeLioAuthService solbeLioAuthService,
			ISolbeLioLogInService solbeLioLogInService,
			IFacebookLoginService facebookLoginService,
			ISolbeLioSignWithAppleService solbeLioSignWithAppleService
		)
			: base(logger, internetConnectionHelper, requestHandler, authManager, authService)
		{
			_notificationToasterManager = notificationToasterManager;
			_solbeLioAuthService = solbeLioAuthService;
			_solbeLioLogInService = solbeLioLogInService;
			_facebookLoginService = facebookLoginService;
			_solbeLioSignWithAppleService = solbeLioSignWithAppleService;
		}

		protected override async Task<bool> LoginMemberAsync(IUser loggedUser)
		{
			bool result;
			// Any type outside the three handled cases throws ArgumentOutOfRangeException instead
			// of returning false, so no sign-out or toast happens for it.
			switch (loggedUser.Type)
			{
				case UserType.TaskMember:
					// The cast assumes that a user whose Type is TaskMember is a TaskMember
					// instance; otherwise it throws InvalidCastException.
					result = await LoginMemberAsync((TaskMember) loggedUser);
				break;
				
				case UserType.SocialMediaMember:
					result = await LoginSocialMediaMemberAsync();
				break;
				
				case UserType.AppleUser:
					result = await _solbeLioSignWithAppleService.SignInWithAppleAsync();
				break;
				
				default:
					throw new ArgumentOutOfRangeException(nameof(loggedUser.Type), loggedUser.Type, $"{loggedUser.Type} is not supported.");
			}

			if (result)
				return true;

			// Sign-out is awaited before the toast is queued, so the session is already cleared by
			// the time the toast starts.
			await _solbeLioAuthService.SignOutAsync();
			
			MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() =>
			{
				return _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.SessionExpiredErrorText);
			});
			
			return false;
		}

		private async Task<bool> LoginMemberAsync(TaskMember member)
		{
			return await _solbeLioLogInService.LogInAsync(member.Login, member.CountryId, member.Password, CancellationToken.None);
		}
		
		private async Task<bool> LoginSocialMediaMemberAsync()
		{
			// When CanSignInAsync reports false, SignInAsync is never called and the login counts
			// as failed.
			bool canSignIn = await _facebookLoginService.CanSignInAsync(CancellationToken.None);
			if (!canSignIn)
				return false;
			
			FacebookLoginResult loginResult = await _facebookLoginService.SignInAsync(CancellationToken.None);

			// Any status other than Completed, including a cancelled dialog, is treated as a failed
			// login.
			return loginResult.Status == NorratecFacebookActionStatus.Completed;
		}
	}
}
