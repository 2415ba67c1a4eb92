/*
 * Wraps the shared auth manager together with the member, cache, payment, PIN and push
 * notification state that depends on who is signed in. Saving a login stores a mobile-phone-based
 * member with its access and refresh tokens. The two getters differ in failure handling: one logs
 * and returns null, the other logs and rethrows. Sign-out clears each piece of per-user state in
 * one pass and never throws to its caller.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace SolbeLio.CoreModule.Services
{
    public sealed class SolbeLioAuthService : ISolbeLioAuthService
    {
        private readonly ICacheService _cacheService;
        private readonly IAuthManager _authManager;
        private readonly IMitarelLogger _logger;
        private readonly IPushNotificationsHandler _pushNotificationsHandler;
        private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
        private readonly IFacebookLoginService _facebookLoginService;
        private readonly ISolbeLioAccountChargeService _solbeLioAccountChargeService;
        private readonly SelectedPaymentMethodSubject _selectedPaymentMethodSubject;

        public SolbeLioAuthService(
            IAuthManager authManager,
            IMitarelLogger logger,
            IPushNotificationsHandler pushNotificationsHandler,
            ICacheService cacheService,
            SolbeLioMemberSubject solbeLioMemberSubject,
            IFacebookLoginService facebookLoginService,
            ISolbeLioAccountChargeService solbeLioAccountChargeService,
            SelectedPaymentMethodSubject selectedPaymentMethodSubject)
        {
            _authManager = authManager;
            _logger = logger;
            _pushNotificationsHandler = pushNotificationsHandler;
            _cacheService = cacheService;
            _solbeLioMemberSubject = solbeLioMemberSubject;
            _facebookLoginService = facebookLoginService;
            _solbeLioAccountChargeService = solbeLioAccountChargeService;
            _selectedPaymentMethodSubject = selectedPaymentMethodSubject;
        }

        public async Task SaveLoggedUserAsync(MemberLoginResponse loginResponse, string mobileNumber, int mobilePhoneCountryId, string password)
        {
            // The login type is fixed to mobile-phone based whatever the response contains; the
            // phone number, country id and password go on the member, and only the two tokens are
            // taken from the response.
            var user = new TaskMember(mobileNumber, password, MemberLoginType.MobilePhoneBasedLogin, mobilePhoneCountryId);

            await _authManager.SaveLoggedUserAsync(user, new AuthData(loginResponse.AccessToken, loginResponse.RefreshToken));
        }

        public async Task<IUser?> GetLoggedUserAsync()
        {
            try
            {
                return await _authManager.GetLoggedUserAsync();
            }
            catch (Exception e)
            {
                // Any failure reading the stored user is logged and turned into null, so callers
                // cannot tell an error from no one being signed in.
                _logger.Error(e);

                return null;
            }
        }

        public async Task<UserType> GetLoggedUserTypeAsync()
        {
            try
            {
                return await _authManager.GetLoggedUserTypeAsync();
            }
            catch (Exception e)
            {
                // Unlike GetLoggedUserAsync there is no fallback UserType, so after logging, the
                // bare throw rethrows the exception with its original stack trace.
                _logger.Error(e);
                throw;
            }
        }

        public async Task SignOutAsync()
        {
            try
            {
                // Facebook sign-out is attempted only for a member of type SocialMediaMember who is
                // still signed in with Facebook; a null member skips it.
                if (_solbeLioMemberSubject.Value is not null
                    && _solbeLioMemberSubject.Value.UserType == UserType.SocialMediaMember
                    && _facebookLoginService.IsSignedIn())
                {
                    _facebookLoginService.SignOut();
                }

                // Stored credentials, cached data and the selected payment method are cleared in
                // this order; the cache is told the reason is SignOut, and pushing null tells
                // payment subscribers there is no selection.
                _authManager.ClearLoggedUser();
                _cacheService.ClearCache(ClearCacheReason.SignOut);
                _selectedPaymentMethodSubject.OnNext(null);

                // The PIN is removed only when one is set, so sign-out also works for a user who
                // never created one.
                if (_solbeLioAccountChargeService.IsPinSet)
                {
                    _solbeLioAccountChargeService.RemovePin();
                }

                // Unregistration is attempted only once the handler is initialized, so a user who
                // never set up push notifications skips this step.
                if (_pushNotificationsHandler.IsInitialized)
                {
                    await _pushNotificationsHandler.UnregisterFromPushNotificationsAsync();
                }
            }
            catch (Exception e)
            {
                // A failure at any step is logged and swallowed, so the steps after it are skipped
                // while the method still completes normally.
                _logger.Error(e);
            }
        }
    }
}
