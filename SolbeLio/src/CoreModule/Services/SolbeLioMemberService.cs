/*
 * Coordinates the signed-in member's account operations: profile edits, favourite location, promo
 * consent, nutritional preferences, email confirmation, password, account deletion, loyalty
 * points, vouchers and delivery addresses. Most public methods hand a private Internal worker to
 * the inherited SecureRunAsync together with a fallback value, and the workers call the member,
 * auth or business-logic services and reduce each reply to a bool, decimal or validation result.
 * Profile edits share UpdateMemberAsync, which builds the request from the member currently held
 * in SolbeLioMemberSubject and mutates that same instance only after the server accepts it.
 * Changes are then pushed to observers through the favourite-location and nutritional-preference
 * subjects, or by refreshing the delivery-address assignment.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.DTO.NutritionalPreferences;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Enums;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.StoresModule.Subjects;

namespace SolbeLio.CoreModule.Services
{
    /// <summary>
    /// Logger, connection helper and request handler go only to BaseService; every other dependency
    /// is captured in a field below.
    /// </summary>
    public class SolbeLioMemberService(
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler,
        IAuthService authService,
        IMemberService memberService,
        SolbeLioMemberSubject memberSubject,
        IAsyncHelper asyncHelper,
        MemberAssignment memberAssignment,
        INutritionalPreferencesService nutritionalPreferencesService,
        SolbeLioNutritionalPreferencesSubject nutritionalPreferencesSubject,
        FavoriteLocationIdSubject favoriteLocationIdSubject,
        IMemberBusinessLogic memberBusinessLogic,
        MemberDeliveryAddressesAssignment memberDeliveryAddressesAssignment,
        ApiInfoSubject apiInfoSubject)
        : BaseService(logger, internetConnectionHelper, requestHandler), ISolbeLioMemberService
    {
        private readonly IAuthService _authService = authService;
        private readonly IMemberService _memberService = memberService;
        private readonly IMemberBusinessLogic _memberBusinessLogic = memberBusinessLogic;
        private readonly SolbeLioMemberSubject _memberSubject = memberSubject;
        private readonly IAsyncHelper _asyncHelper = asyncHelper;
        private readonly MemberAssignment _memberAssignment = memberAssignment;
        private readonly INutritionalPreferencesService _nutritionalPreferencesService = nutritionalPreferencesService;
        private readonly SolbeLioNutritionalPreferencesSubject _nutritionalPreferencesSubject = nutritionalPreferencesSubject;
        private readonly FavoriteLocationIdSubject _favoriteLocationIdSubject = favoriteLocationIdSubject;
        private readonly MemberDeliveryAddressesAssignment _memberDeliveryAddressesAssignment = memberDeliveryAddressesAssignment;
        private readonly ApiInfoSubject _apiInfoSubject = apiInfoSubject;

        /// <summary>
        /// Delegates straight to MemberAssignment, which decides whether forceRefresh causes a new
        /// fetch; no SecureRunAsync wrapping is applied here.
        /// </summary>
        public async Task<SolbeLioMember> GetMemberAsync(
            CancellationToken cancellationToken,
            bool forceRefresh = false)
        {
            return await _memberAssignment.GetMemberAsync(cancellationToken, forceRefresh);
        }

        /// <summary>
        /// Returns default(MemberValidationResult) as the fallback; a positive result carries no
        /// id, a negative one carries the id from the login-validation reply.
        /// </summary>
        public async Task<MemberValidationResult> MobileNumberExistsAsync(
            string mobileNumber,
            int mobilePhoneCountryId,
            CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalMobileNumberExistsAsync(mobileNumber, mobilePhoneCountryId),
                default(MemberValidationResult));
        }

        public async Task<MemberValidationResult> EmailExistsAsync(string emailAddress, CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalEmailExistsAsync(emailAddress),
                default(MemberValidationResult));
        }

        /// <summary>
        /// The factory copies the edited fields onto a request seeded from the member's current
        /// auth data, so any field not set here keeps its stored value.
        /// </summary>
        public async Task<bool> UpdateCurrentMemberAsync(
            SolbeLioMemberUpdateModel solbeLioUpdateModel,
            CancellationToken cancellationToken)
        {
            return await UpdateMemberAsync(authData =>
            {
                var updateModel = authData.ToMemberProfileUpdateRequestModel();

                // Keeps the validated flag only when the email is unchanged; for example, a
                // validated "a" resubmitted as "a" stays true, while changing it to "b" sends
                // false.
                updateModel.IsEmailValidated = updateModel.IsEmailValidated && updateModel.Email == solbeLioUpdateModel.EmailAddress;
                updateModel.Email = solbeLioUpdateModel.EmailAddress;
                updateModel.MemberName = solbeLioUpdateModel.FirstName;
                updateModel.MemberSurname = solbeLioUpdateModel.LastName;
                updateModel.Birthday = solbeLioUpdateModel.Birthday;
                updateModel.MobilePhone = solbeLioUpdateModel.MobileNumber;
                updateModel.MobilePhoneCountryId = solbeLioUpdateModel.MobilePhoneCountryId;

                return updateModel;
            }, member =>
            {
                // The local member is changed only in this callback, which runs after the server
                // confirms the update.
                member.UpdateMember(solbeLioUpdateModel);

                if (!member.IsEmailValidated)
                {
                    // The confirmation email is sent without awaiting it, so the method's bool
                    // reflects only the profile update, not the resend.
                    _asyncHelper.FireTaskAndForget(() => _memberService.ResendMemberEmailConfirmationAsync(member.Email));
                }
            });
        }

        /// <summary>
        /// A null location returns false before anything is sent or published.
        /// </summary>
        public async Task<bool> ToggleFavouriteLocationAsync(
            SolbeLioLocationModel favouriteLocation,
            CancellationToken cancellationToken)
        {
            if (favouriteLocation is null)
            {
                return false;
            }

            // The flag is flipped on the caller's model before the request, and both lambdas below
            // read the flipped value.
            favouriteLocation.IsFavorite = !favouriteLocation.IsFavorite;

            var result = await UpdateMemberAsync(authData =>
            {
                var updateModel = authData.ToMemberProfileUpdateRequestModel();
                // Marking a favourite sends its LocationNo; un-marking sends null, which is the
                // value written into the request.
                updateModel.FavoriteLocationId = favouriteLocation.IsFavorite ? favouriteLocation.LocationNo : null;
                return updateModel;
            }, member =>
            {
                member.UpdateFavouriteLocation(favouriteLocation.IsFavorite ? favouriteLocation.LocationNo : null);
            });

            // Publishes the member's favourite id after the update call returns, whatever its
            // result, so observers see the member's current value.
            _favoriteLocationIdSubject.OnNext(_memberSubject.Value.FavouriteLocationId);

            return result;
        }

        public async Task<bool> UpdateReceivePromoAllowedAsync(
            bool receivePromoAllowed,
            CancellationToken cancellationToken)
        {
            // Only ReceivePromoAllowed differs from the member's current auth data in this
            // request.
            return await UpdateMemberAsync(authData =>
                {
                    var updateModel = authData.ToMemberProfileUpdateRequestModel();

                    updateModel.ReceivePromoAllowed = receivePromoAllowed;

                    return updateModel;
                },
                member => member.UpdateReceivePromoAllowed(receivePromoAllowed));
        }

        /// <summary>
        /// Calls the nutritional-preferences service directly, not through SecureRunAsync.
        /// </summary>
        public async Task<bool> UpdateNutritionalPreferencesAsync(
            IEnumerable<int> preferencesIds)
        {
            var serviceResult = await _nutritionalPreferencesService.UpdateNutritionalPreferencesAsync(
                new MemberNutritionalPreferencesUpdateModel
                {
                    MemberNutritionalPreferences = preferencesIds
                });

            // Both the call and its boolean response must be true; otherwise the subject is left
            // unchanged and false is returned.
            if (!serviceResult.IsSuccess || !serviceResult.Response)
            {
                return false;
            }

            // Each id becomes a preference model, and the resulting collection is published to
            // subscribers of the nutritional-preferences subject.
            var nutritionalPreferences = preferencesIds.ToReadOnlyCollectionOrDefault(
                preferenceId => new SolbeLioMemberNutritionalPreferenceModel(preferenceId));

            _nutritionalPreferencesSubject.OnNext(nutritionalPreferences);

            return true;
        }

        /// <summary>
        /// The worker returns true only when the service call succeeds and its response is true.
        /// </summary>
        public async Task<bool> ResendMemberEmailConfirmationAsync(
            string emailAddress,
            CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalResendMemberEmailConfirmationAsync(emailAddress),
                false);
        }

        public async Task<bool> UpdateEmailAsync(
            string emailAddress,
            CancellationToken cancellationToken)
        {
            // Only the email field is overwritten; the request's IsEmailValidated is left as
            // derived from the member's auth data.
            return await UpdateMemberAsync(authData =>
            {
                var updateModel = authData.ToMemberProfileUpdateRequestModel();

                updateModel.Email = emailAddress;

                return updateModel;
            }, member =>
            {
                member.UpdateEmail(emailAddress);

                // A confirmation is always requested for the new address once the update succeeds,
                // and it is not awaited.
                _asyncHelper.FireTaskAndForget(() => _memberService.ResendMemberEmailConfirmationAsync(emailAddress));
            });
        }

        /// <summary>
        /// Both passwords go to the member service in a single request; true needs a successful
        /// call whose response is true.
        /// </summary>
        public async Task<bool> ChangePasswordAsync(
            string oldPassword,
            string newPassword,
            CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalChangePasswordAsync(oldPassword, newPassword),
                false);
        }

        public async Task<bool> DeleteAccountAsync(
            CancellationToken cancellationToken)
        {
            // The method group InternalDeleteAccountAsync is passed directly since it takes no
            // arguments.
            return await SecureRunAsync(InternalDeleteAccountAsync, false);
        }

        public async Task<bool> ResendForgotPasswordAsync(
            string emailAddress,
            CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalResendForgotPasswordAsync(emailAddress),
                false);
        }

        /// <summary>
        /// The caller's token is passed to the worker, which returns zero when the call fails or
        /// the token was cancelled.
        /// </summary>
        public async Task<decimal> GetRedeemablePointsAsync(CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalGetRedeemablePointsAsync(cancellationToken),
                decimal.Zero);
        }

        public async Task<bool> AddAddressAsync(NorratecAddressModel addressModel)
        {
            return await SecureRunAsync(
                () => InternalAddAddressesAsync(addressModel),
                false);
        }

        public async Task<bool> EditAddressAsync(NorratecAddressModel addressModel)
        {
            return await SecureRunAsync(
                () => InternalEditAddressAsync(addressModel),
                false);
        }

        /// <summary>
        /// Returns no result, so the caller cannot tell whether the address was removed.
        /// </summary>
        public async Task DeleteAddressAsync(NorratecAddressModel addressModel, CancellationToken cancellationToken)
        {
            await SecureRunAsync(() => InternalDeleteAddressesAsync(addressModel, cancellationToken));
        }

        public async Task<IReadOnlyCollection<NorratecAddressModel>> GetMemberDeliveryAddressesAsync(
            CancellationToken cancellationToken,
            bool forceRefresh = false)
        {
            // forceRefresh is forwarded; the address methods below pass true here to reload the
            // list after a change.
            return await _memberDeliveryAddressesAssignment.GetMemberDeliveryAddressesAsync(
                cancellationToken,
                forceRefresh);
        }

        public IObservable<IReadOnlyCollection<NorratecAddressModel>> ObserveMemberDeliveryAddresses(
            CancellationToken cancellationToken,
            bool forceRefresh = false)
        {
            // Returns the assignment's observable, so subscribers receive the addresses it emits
            // rather than a single snapshot.
            return _memberDeliveryAddressesAssignment.ObserveGetMemberDeliveryAddresses(cancellationToken, forceRefresh);
        }

        /// <summary>
        /// Cancellation is checked by the worker only after the activation call returns.
        /// </summary>
        public async Task<bool> ActivateOnTimeVoucherAsync(string voucherCode, CancellationToken cancellationToken)
        {
            return await SecureRunAsync(
                () => InternalActivateOnTimeVoucherAsync(voucherCode, cancellationToken),
                false);
        }

        private async Task<bool> InternalAddAddressesAsync(NorratecAddressModel addressModel)
        {
            // Address changes are allowed only when the API info has loaded and includes the
            // Delivery feature; a null Value counts as disabled.
            if (!(_apiInfoSubject.Value?.HasFeature(Feature.Delivery) ?? false))
            {
                return false;
            }

            var result = await _memberBusinessLogic.CreateDeliveryAddressAsync(addressModel.ToAddAddressRequestModel());

            // The list is reloaded in the background with CancellationToken.None, so the refresh
            // is not tied to the caller's token and is not awaited.
            _asyncHelper.FireTaskAndForget(() => GetMemberDeliveryAddressesAsync(CancellationToken.None, true));

            // Success here means the business logic returned a non-null result.
            return result != null;
        }

        private async Task InternalDeleteAddressesAsync(NorratecAddressModel addressModel, CancellationToken cancellationToken)
        {
            // The pattern fails for a null model or a null Id, and either case, or a disabled
            // Delivery feature, returns without calling the business logic.
            if (addressModel?.Id is not { } addressId || !(_apiInfoSubject.Value?.HasFeature(Feature.Delivery) ?? false))
            {
                return;
            }

            await _memberBusinessLogic.DeleteDeliveryAddressAsync(addressModel.Id.Value);
            // Unlike add and edit, the refresh is awaited and uses the caller's token, so the list
            // is reloaded before this method completes.
            await GetMemberDeliveryAddressesAsync(cancellationToken, true);
        }

        private async Task<bool> InternalEditAddressAsync(NorratecAddressModel addressModel)
        {
            // Same guard as deletion: the model, its Id and the Delivery feature must all be
            // present.
            if (addressModel?.Id is not { } addressId || !(_apiInfoSubject.Value?.HasFeature(Feature.Delivery) ?? false))
            {
                return false;
            }

            var result = await _memberBusinessLogic.EditDeliveryAddressAsync(
                addressModel.Id.Value, addressModel.ToAddAddressRequestModel());

            // The refresh runs in the background even when the edit reports false.
            _asyncHelper.FireTaskAndForget(() => GetMemberDeliveryAddressesAsync(CancellationToken.None, true));

            return result;
        }

        private async Task<decimal> InternalGetRedeemablePointsAsync(CancellationToken cancellationToken)
        {
            var serviceResult = await _memberService.GetRedeemablePointsAsync(cancellationToken);

            // Response.Value is read only when the call succeeded and the token was not cancelled;
            // otherwise zero is returned.
            return serviceResult.IsSuccess && !cancellationToken.IsCancellationRequested
                ? serviceResult.Response.Value
                : decimal.Zero;
        }

        private async Task<bool> InternalActivateOnTimeVoucherAsync(string voucherCode, CancellationToken cancellationToken)
        {
            var serviceResult = await _memberService.OneTimeActivateAsync(new SingleIssueRewardRequest
            {
                VoucherCode = voucherCode
            });

            // The property pattern also yields false for a null result; both the call and the
            // reward's Successful flag must be true.
            return serviceResult is { IsSuccess: true, Response.Successful: true }
                   && !cancellationToken.IsCancellationRequested;
        }

        private async Task<bool> InternalResendForgotPasswordAsync(string emailAddress)
        {
            var serviceResult = await _memberService.ResendForgotPasswordAsync(emailAddress);

            // Matches only a non-null result whose call succeeded and whose response is true.
            return serviceResult is { IsSuccess: true, Response: true };
        }

        private async Task<MemberValidationResult> InternalMobileNumberExistsAsync(
            string mobileNumber,
            int mobilePhoneCountryId)
        {
            // Mobile logins carry the country id alongside the number; the email variant below
            // omits it.
            var result = await _authService.ValidateMemberLoginAsync(new ValidateLoginRequest
            {
                Login = mobileNumber,
                LoginType = MemberLoginType.MobilePhoneBasedLogin,
                MobilePhoneCountryId = mobilePhoneCountryId
            });

            if (!result.IsSuccess)
            {
                return default(MemberValidationResult);
            }

            // Only a member who is online-registered with IsMobileValidated set counts as
            // existing; a null response fails this pattern.
            if (result.Response is { IsOnlineRegistered: true, IsMobileValidated: true })
            {
                return new MemberValidationResult(true, null);
            }

            // Reached when the call succeeded but the member does not meet the condition above;
            // the reply's Id is returned with false.
            return new MemberValidationResult(false, result.Response.Id);
        }

        private async Task<MemberValidationResult> InternalEmailExistsAsync(string emailAddress)
        {
            var result = await _authService.ValidateMemberLoginAsync(new ValidateLoginRequest
            {
                Login = emailAddress,
                LoginType = MemberLoginType.EmailBasedLogin
            });

            if (!result.IsSuccess)
            {
                return default(MemberValidationResult);
            }

            // This uses the same IsOnlineRegistered and IsMobileValidated condition as the mobile
            // check.
            if (result.Response is { IsOnlineRegistered: true, IsMobileValidated: true })
            {
                return new MemberValidationResult(true, null);
            }

            return new MemberValidationResult(false, result.Response.Id);
        }

        private async Task<bool> InternalResendMemberEmailConfirmationAsync(string emailAddress)
        {
            // Backs the public resend method; UpdateCurrentMemberAsync and UpdateEmailAsync call
            // the member service directly instead.
            var serviceResult = await _memberService.ResendMemberEmailConfirmationAsync(emailAddress);

            return serviceResult is { IsSuccess: true, Response: true };
        }

        private async Task<bool> InternalChangePasswordAsync(string oldPassword, string newPassword)
        {
            var result = await _memberService.ChangePasswordAsync(new ChangeMemberPasswordRequest
            {
                OldPassword = oldPassword,
                NewPassword = newPassword
            });

            return result is { IsSuccess: true, Response: true };
        }

        /// <summary>
        /// Shared by every profile edit: the factory builds the request and the action applies the
        /// same change locally, both inside SecureRunAsync with false as fallback.
        /// </summary>
        private async Task<bool> UpdateMemberAsync(
            Func<MemberAuthData, MemberProfileUpdateRequestModel> updateModelFactory,
            Action<SolbeLioMember> afterSuccessUpdateAction)
        {
            return await SecureRunAsync(
                () => InternalUpdateMemberAsync(updateModelFactory, afterSuccessUpdateAction), false);
        }

        private async Task<bool> InternalUpdateMemberAsync(
            Func<MemberAuthData, MemberProfileUpdateRequestModel> updateModelFactory,
            Action<SolbeLioMember> afterSuccessUpdateAction)
        {
            // Reads the cached member from the subject; the factory receives its auth data and the
            // action later mutates this same instance.
            var member = _memberSubject.Value;
            var updateModel = updateModelFactory.Invoke(member.GetAuthData());

            var result = await _memberService.UpdateMemberAsync(updateModel);

            // The local action runs only when the call succeeds and its response is true, so a
            // rejected update leaves the member unchanged.
            if (result is { IsSuccess: true, Response: true })
            {
                afterSuccessUpdateAction.Invoke(member);
                return true;
            }

            return false;
        }

        private async Task<bool> InternalDeleteAccountAsync()
        {
            // The result is reduced to true only for a successful call whose response is true.
            var serviceResult = await _memberService.DeleteMemberAsync();

            return serviceResult is { IsSuccess: true, Response: true };
        }
    }
}
