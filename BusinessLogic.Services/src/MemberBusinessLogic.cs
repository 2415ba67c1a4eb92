/*
 * Member operations built on the member, auth, image and cache services. Most reads pass straight
 * through to the member service. Registration combines card-number validation, login, sign-up,
 * tier assignment and a profile update, and delivery-address calls run through SecureRunAsync.
 * Registration logs in with the new member's email and password before it calls
 * GetCurrentUserAsync or UpdateMemberAsync, because the current user is looked up from that login
 * and the update request carries no member id. The current member is read from and written to the
 * cache as a CacheableLocalMemberModel, and InsertMemberToCache clears the existing entry before
 * adding a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using ApiService.Core.Abstractions;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Shared.MemberBusinessLogic.Enums;
using BusinessLogic.Shared.MemberBusinessLogic.Models;
using BusinessLogic.Shared.MemberBusinessLogic.ServiceResults;
using LocalStorageService.DTO.Member;
using Newtonsoft.Json;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Services
{
	/// <summary>
	/// The _logger field and SecureRunAsync come from BaseService, which receives the logger,
	/// connection helper and request handler from the constructor.
	/// </summary>
	public class MemberBusinessLogic : BaseService, IMemberBusinessLogic
	{
		private readonly IMemberService _memberService;

		private readonly IImageService _imageService;
		private readonly IAuthService _authService;
		private readonly IAuthBusinessLogic _authBusinessLogic;

		/// <summary>
		/// Local store for the signed-in member, read by GetCurrentMember and GetMemberQrCodeAsync
		/// and written by InsertMemberToCache.
		/// </summary>
		private readonly ICacheService _cacheService;

		public MemberBusinessLogic(IMemberService memberService, IImageService imageService,
			IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler,
			IAuthService authService, IAuthBusinessLogic authBusinessLogic, ICacheService cacheService) : base(logger, internetConnectionHelper, requestHandler)
		{
			_memberService = memberService;
			_imageService = imageService;
			_authService = authService;
			_authBusinessLogic = authBusinessLogic;
			_cacheService = cacheService;
		}

		public async Task<ServiceResult<MemberModel>> GetMemberAsync(long memberId, CancellationToken cancellationToken)
		{
			return await _memberService.GetMemberByIdAsync(memberId, cancellationToken);
		}
		public async Task<ServiceResult<IEnumerable<LoyaltyProductProgramTrackingModel>>> GetMembersLoyaltyProductsAsync(long memberId,
	CancellationToken cancellationToken)
		{
			var response = await _memberService.GetLoyaltyProductsByIdAsync(cancellationToken);
			// The paged response is reduced to its Items, so a null Response gives null data while
			// the code, message and exception are kept.
			return new ServiceResult<IEnumerable<LoyaltyProductProgramTrackingModel>>(response.Response?.Items, response.ResponseCode, response.Message, response.Exception);
		}
		public async Task<ServiceResult<IEnumerable<GetLoyaltyProductProgramBusinessModel>>> GetLoyaltyProductProgramsAsync(CancellationToken cancellationToken)
		{
			var response = await _memberService.GetLoyaltyProductProgramTrackingsAsync(cancellationToken);
			// Same unwrapping as the loyalty products call: Items or null, with the status fields
			// copied across.
			return new ServiceResult<IEnumerable<GetLoyaltyProductProgramBusinessModel>>(response.Response?.Items, response.ResponseCode, response.Message, response.Exception);
		}
		public async Task<ServiceResult<MemberModel>> GetMemberByCardNumberAsync(long cardNo,
			CancellationToken cancellationToken)
		{
			// The member service takes the card number as a string, so the numeric card number is
			// converted with ToString.
			return await _memberService.GetMemberByCardNumberAsync(cardNo.ToString(), cancellationToken);
		}

		/// <summary>
		/// Returns Success with the member (status Created), CardNumberTaken, GeneralError, or a
		/// mapped failure from any service call that fails along the way.
		/// </summary>
		public async Task<ServiceResult<RegisterMemberResult>> RegisterNewMemberAsync(NewMemberModel newMember,
			CancellationToken cancellationToken)
		{
			// If a card number is given, first check if this card is already registered. A partially registered
			// card holder gets the missing data filled in.

			bool isCardNumberTaken = false;
			// Assigned on every path that reads it: from the existing member in the card branch,
			// or from the sign-up result.
			MemberModel addedMember;

			//Check for registered card number
			if (newMember.CardNo.HasValue)
			{
				var loginResult = await _authService.ValidateMemberLoginAsync(new ValidateLoginRequest
				{
					Login = newMember.CardNo.Value.ToString(),
					LoginType = MemberLoginType.MemberCardNumberBasedLogin
				});
				// Card validation must answer Created with no exception; any other outcome is
				// returned as the registration result.
				if (loginResult.ResponseCode != HttpResponseStatusCode.Created || loginResult.Exception != null)
					return loginResult.Map<RegisterMemberResult>();

				// A non-null Id means the card already belongs to a member record, so that record
				// is reused instead of creating a new one.
				if (loginResult.Response.Id != null)
				{
					var memberValidationResult = loginResult.Response;

					// Find the physical card holder's member data and update it.
					var successfulLogin = await TryLoginAsync(newMember.EmailAddress, newMember.NewPassword);
					// If the email and password do not log in, the card is counted as taken and no
					// sign-up is attempted.
					if (successfulLogin)
					{
						// The member id comes from the logged-in session, so this call depends on
						// the successful login just above.
						var membersCurrentUserResult = await _memberService.GetCurrentUserAsync(cancellationToken);
						if (membersCurrentUserResult.Exception != null || membersCurrentUserResult.Response == null)
							return membersCurrentUserResult.Map<RegisterMemberResult>();

						var existingMemberResult =
							await GetMemberAsync(membersCurrentUserResult.Response.UserId, cancellationToken);
						addedMember = existingMemberResult.Response;

						// If member is not online registered last time, meaning partially registered member
						if (!memberValidationResult.IsOnlineRegistered)
						{
							// Restore email from login and fill in the missing data

							addedMember.EmailAddress = newMember.EmailAddress;
							addedMember.MemberName = newMember.Name;
							addedMember.MemberSurname = newMember.Surname;
							addedMember.PostCode = newMember.PostCode;
							addedMember.FavoriteLocationId = newMember.FavoriteLocationId;
							addedMember.Birthday = newMember.Birthday;
							addedMember.MobilePhone = newMember.MobilePhone;
							addedMember.MobilePhoneCountryId = newMember.MobilePhoneCountryId;
							addedMember.ReceivePromo = newMember.IsMarketingAccepted;
							addedMember.IsMobileValidated = newMember.IsMobileValidated;
							addedMember.IsEmailValidated = newMember.IsEmailValidated;
							addedMember.IsSMSMarketingAllowed = newMember.IsSMSMarketingAllowed;
							addedMember.HasAccount = newMember.HasAccount;

							// Sends the whole profile, so every field copied above overwrites the
							// stored value.
							var member = await UpdateMemberAsync(addedMember);
							if (member.Exception != null)
							{
								return member.Map<RegisterMemberResult>();
							}

							// An update that returns false leaves isCardNumberTaken false, so the
							// code goes on to attempt a fresh sign-up.
							isCardNumberTaken = member.Response;
							if (member.Response)
							{
								return new ServiceResult<RegisterMemberResult>(
									new RegisterMemberResult(RegisterMemberResultStatus.Success, addedMember),
									HttpResponseStatusCode.Created);
							}
						}
					}
					else
					{
						// Send card number registered error
						isCardNumberTaken = true;
					}
				}
			}

			// Register the new member if the member's card number is available
			if (!isCardNumberTaken)
			{
				var addedMemberResult = await SignUpNewMemberAsync(newMember, cancellationToken);
				// SignUpNewMemberAsync ends by fetching the member, so success here is Success
				// rather than the Created that AddMemberAsync returns.
				if (addedMemberResult.Exception != null || addedMemberResult.ResponseCode != HttpResponseStatusCode.Success)
					return addedMemberResult.Map<RegisterMemberResult>();

				addedMember = addedMemberResult.Response;
				if (addedMember != null)
				{
					// Set the account's tier
					if (addedMember.TierId == 0)
					{
						var tiersResult = await _memberService.GetMemberTiersAsync(cancellationToken);
						if (tiersResult.Exception != null)
						{
							return tiersResult.Map<RegisterMemberResult>();
						}

						var tiers = tiersResult.Response;
						if (tiers?.Items != null && tiers.Items.Any())
						{
							var firstTier = tiers.Items.FirstOrDefault();
							addedMember.TierId = firstTier.TierId;

							// The update needs a logged-in session. If this login fails, the tier
							// is only set on the local addedMember that is returned.
							var successfulLogin =
								await TryLoginAsync(newMember.EmailAddress,
									newMember.NewPassword); // login the newly logged user
							if (successfulLogin)
							{
								var member = await UpdateMemberAsync(addedMember);
								if (member.Exception != null)
								{
									return member.Map<RegisterMemberResult>();
								}
							}
						}
					}

					// Send member verification email
					if (!newMember.IsSocialMediaMember && !addedMember.IsEmailValidated)
					{
						await _memberService.ResendMemberEmailConfirmationAsync(addedMember.EmailAddress);
					}

					return new ServiceResult<RegisterMemberResult>(
						new RegisterMemberResult(RegisterMemberResultStatus.Success, addedMember),
						HttpResponseStatusCode.Created);
				}
			}

			// Reached when the card is taken. A sign-up that succeeds but returns no member falls
			// past this check to GeneralError.
			if (isCardNumberTaken)
			{
				return new ServiceResult<RegisterMemberResult>(
					new RegisterMemberResult(RegisterMemberResultStatus.CardNumberTaken));
			}

			return new ServiceResult<RegisterMemberResult>(
				new RegisterMemberResult(RegisterMemberResultStatus.GeneralError));
		}

		/// <summary>
		/// Returns the first cached member, or null when the cache holds none.
		/// </summary>
		public CacheableLocalMemberModel? GetCurrentMember()
		{
			var cachedMembers = _cacheService.Get<CacheableLocalMemberModel>().ToList();

			if (!cachedMembers.Any())
				return null;

			return cachedMembers.FirstOrDefault();
		}
		public async Task<ServiceResult<bool>> UpdateMemberAsync(MemberModel member)
		{
			// Copies the profile fields of MemberModel into the update request; fields not listed
			// here are not sent.
			var memberUpdateRequest = new MemberProfileUpdateRequestModel
			{
				Birthday = member.Birthday,
				ReceivePromoAllowed = member.ReceivePromo,
				Email = member.EmailAddress,
				FavoriteLocationId = member.FavoriteLocationId,
				HomeVenueNo = member.HomeVenueNo,
				IsEmailValidated = member.IsEmailValidated,
				IsMobileValidated = member.IsMobileValidated,
				IsSMSMarketingAllowed = member.IsSMSMarketingAllowed,
				MemberName = member.MemberName,
				MemberSurname = member.MemberSurname,
				MobilePhone = member.MobilePhone,
				MobilePhoneCountryId = member.MobilePhoneCountryId,
				City = member.City,
				PostCode = member.PostCode,
				HasAccount = member.HasAccount
			};

			return await _memberService.UpdateMemberAsync(memberUpdateRequest);
		}

		/// <summary>
		/// Returns false only when nothing is cached. An exception from the cache is logged and the
		/// method still returns true.
		/// </summary>
		public bool DeleteCachedCurrentMember()
		{
			try
			{
				var cachedMembers = _cacheService.Get<CacheableLocalMemberModel>().ToList();

				if (!cachedMembers.Any())
					return false;

				_cacheService.Delete<CacheableLocalMemberModel>();
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}

			return true;
		}

		public bool InsertMemberToCache(CacheableLocalMemberModel member)
		{
			try
			{
				// Clears the previous member first. DeleteCachedCurrentMember logs its own errors,
				// so this method returns false only when Add throws.
				DeleteCachedCurrentMember();

				_cacheService.Add(member);
				return true;
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}

			return false;
		}

		public async Task<ServiceResult<bool>> ResendPasswordAsync(string email)
		{
			return await _memberService.ResendForgotPasswordAsync(email);
		}

		public async Task<ServiceResult<bool>> ResendMemberEmailConfirmationAsync(string email)
		{
			return await _memberService.ResendMemberEmailConfirmationAsync(email);
		}

		public async Task<ServiceResult<bool>> ChangePasswordAsync(ChangeMemberPasswordRequest changeMemberPasswordRequest)
		{
			return await _memberService.ChangePasswordAsync(changeMemberPasswordRequest);
		}

		public async Task<ServiceResult<Uri>> GetMemberQrCodeAsync(CancellationToken cancellationToken,
			int? width = null, int? height = null)
		{
			// The barcode is built from the cached member's id. With nothing cached, no request is
			// made and the result carries a null Uri.
			var currentMember = GetCurrentMember();
			if (currentMember != null)
			{
				// QR symbology is always requested here; the caller only chooses the optional
				// width and height.
				const BarcodeImageSymbology defaultBarcodeTypeForMobile = BarcodeImageSymbology.CodeQR;

				return await _imageService.GetMemberCardBarcodeUrlAsync(currentMember.MemberId, cancellationToken,
					width, height, defaultBarcodeTypeForMobile);
			}

			return new ServiceResult<Uri>(null);
		}

		public async Task<ServiceResult<IEnumerable<LoyaltyProgramBusinessModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken)
		{
			return await _memberService.GetLoyaltyProgramsAsync(cancellationToken);
		}

		public async Task<IEnumerable<NorratecAddressModel>> GetDeliveryAddressesAsync(CancellationToken cancellationToken)
		{
			// Each delivery-address call wraps its private implementation in SecureRunAsync,
			// passing the value given as the second argument (null here, false for edit and
			// delete).
			return await SecureRunAsync(() => InternalGetDeliveryAddressesAsync(cancellationToken),
				null);
		}

		public async Task<NorratecAddressModel> CreateDeliveryAddressAsync(
			UpdateMemberDeliveryAddressRequestModel requestModel)
		{
			return await SecureRunAsync(() => InternalCreateDeliveryAddressAsync(requestModel));
		}

		public async Task<bool> EditDeliveryAddressAsync(long id, UpdateMemberDeliveryAddressRequestModel requestModel)
		{
			return await SecureRunAsync(() => InternalEditDeliveryAddressAsync(id, requestModel), false);
		}

		public async Task<bool> DeleteDeliveryAddressAsync(long id)
		{
			return await SecureRunAsync(() => InternalDeleteDeliveryAddressAsync(id), false);
		}

		#region Private methods

		/// <summary>
		/// Email-based login that counts as successful only on Created with a non-null response;
		/// all failure detail is reduced to false.
		/// </summary>
		private async Task<bool> TryLoginAsync(string email, string password)
		{
			var loginResult = await _authBusinessLogic.LoginMemberAsync(new MemberLoginRequest
			{
				Login = email,
				Password = password,
				LoginType = MemberLoginType.EmailBasedLogin
			});

			return loginResult.ResponseCode == HttpResponseStatusCode.Created && loginResult.Response != null;
		}

		private async Task<ServiceResult<MemberModel>> SignUpNewMemberAsync(NewMemberModel newMember,
			CancellationToken cancellationToken)
		{
			var newMemberRequest = new MemberSignUpRequestModel
			{
				PartialMemberId = newMember.PartialMemberId,
				Email = newMember.EmailAddress,
				MemberName = newMember.Name,
				MemberSurname = newMember.Surname,
				PostCode = newMember.PostCode,
				Password = newMember.NewPassword,
				FavoriteLocationId = newMember.FavoriteLocationId,
				Birthday = newMember.Birthday,
				MobilePhone = newMember.MobilePhone,
				MobilePhoneCountryId = newMember.MobilePhoneCountryId,
				SexId = newMember.Sex,
				City = newMember.City,
				ReceivePromoAllowed = newMember.IsMarketingAccepted,
				IsEmailValidated = newMember.IsEmailValidated,
				IsSMSMarketingAllowed = newMember.IsSMSMarketingAllowed,
				IsOnlineRegistered = newMember.IsOnlineRegistered,
				IsMobileValidated = newMember.IsMobileValidated,
				AppleUserId = newMember.AppleUserId
			};

			// On Created the new member is loaded through the session. Any other outcome goes to
			// the workaround, which may still recover a boolean body.
			var addMemberResult = await _memberService.AddMemberAsync(newMemberRequest);
			if (addMemberResult.Exception == null && addMemberResult.ResponseCode == HttpResponseStatusCode.Created)
			{
				return await GetCurrentAuthMemberAsync(cancellationToken);
			}

			return await ApplyAddMemberResultWorkaroundAsync(addMemberResult,
				newMember.EmailAddress, newMember.NewPassword, cancellationToken);
		}

		/// <summary>
		/// Handles an add member response whose raw body is a boolean instead of the expected login token.
		/// </summary>
		private async Task<ServiceResult<MemberModel>> ApplyAddMemberResultWorkaroundAsync(
			ServiceResult<MemberLoginResponse> addMemberResult,
			string addedMemberEmail, string addedMemberPassword, CancellationToken cancellationToken)
		{
			// The workaround applies only when deserialization failed with
			// JsonSerializationException and a raw body exists; any other failure is mapped back
			// unchanged.
			if (!(addMemberResult.Exception is JsonSerializationException deserializationException)
				|| string.IsNullOrEmpty(addMemberResult.RawResponse))
			{
				// Add cast support for member model
				return addMemberResult.Map<MemberModel>();
			}

			// Raw response value is a boolean on success instead of the expected response object (login token)
			try
			{
				// For example, a raw body of true leads to a login and then a member fetch, while
				// false maps back the original failed result.
				bool isSuccess = JsonConvert.DeserializeObject<bool>(addMemberResult.RawResponse);
				if (isSuccess)
				{
					isSuccess = await TryLoginAsync(addedMemberEmail, addedMemberPassword);
				}

				if (isSuccess)
				{
					return await GetCurrentAuthMemberAsync(cancellationToken);
				}

				// Add cast support for member model
				return addMemberResult.Map<MemberModel>();
			}
			catch (JsonSerializationException e)
			{
				// Can't convert it to ServiceResult<bool>
				return new ServiceResult<MemberModel>(addMemberResult.ResponseCode, e);
			}
		}

		/// <summary>
		/// Two steps: the session's current user supplies UserId, which is then used to load the
		/// full MemberModel; failure of the first step is mapped and returned.
		/// </summary>
		private async Task<ServiceResult<MemberModel>> GetCurrentAuthMemberAsync(CancellationToken cancellationToken)
		{
			var currentMemberResult = await _memberService.GetCurrentUserAsync(cancellationToken);
			if (currentMemberResult.Exception != null || currentMemberResult.Response == null)
				return currentMemberResult.Map<MemberModel>();
			return await GetMemberAsync(currentMemberResult.Response.UserId, cancellationToken);
		}

		private async Task<IEnumerable<NorratecAddressModel>> InternalGetDeliveryAddressesAsync(
			CancellationToken cancellationToken)
		{
			var responseResult = await _memberService.GetDeliveryAddressesAsync(cancellationToken);
			// On failure an empty read-only list is returned rather than null. On success the
			// models are built lazily by Select as the caller enumerates.
			return responseResult.IsSuccess
				? responseResult.Response.Select(response => new NorratecAddressModel(response))
				: new List<NorratecAddressModel>().AsReadOnly();
		}

		private async Task<NorratecAddressModel> InternalCreateDeliveryAddressAsync(
			UpdateMemberDeliveryAddressRequestModel requestModel)
		{
			var responseResult = await _memberService.CreateDeliveryAddressAsync(requestModel);
			// Null signals failure to the caller; otherwise the created address is wrapped in
			// NorratecAddressModel.
			return !responseResult.IsSuccess
				? null
				: new NorratecAddressModel(responseResult.Response);
		}

		private async Task<bool> InternalEditDeliveryAddressAsync(long id, UpdateMemberDeliveryAddressRequestModel requestModel)
		{
			var responseResult = await _memberService.EditDeliveryAddressAsync(id, requestModel);
			// Both the service call and the success flag in its payload must be true.
			return responseResult.IsSuccess && responseResult.Response.IsSuccess;
		}

		private async Task<bool> InternalDeleteDeliveryAddressAsync(long id)
		{
			var responseResult = await _memberService.DeleteDeliveryAddressAsync(id);
			// Same two-level success check as editing: transport success and the payload's own
			// IsSuccess.
			return responseResult.IsSuccess && responseResult.Response.IsSuccess;
		}

		#endregion
	}
}
