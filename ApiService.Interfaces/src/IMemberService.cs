using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Member;
using ApiService.DTO.Enums;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Member service interface.
    /// </summary>
    public interface IMemberService
    {
        /// <summary>
        /// Gets the members request info.
        /// </summary>
        /// <returns>The members request info.</returns>
        /// <param name="filter">Filter text.</param>
        /// <param name="statusFilter">Model status filter.</param>
        /// <param name="memberGroupId">Member Group Id for filtering members.</param>
        /// <param name="pageNo">Current page number.</param>
        /// <param name="pageSize">Records per page.</param>
        /// <param name="mobilePhoneNumber">Optional mobile phone number for filter the result.</param>
        /// <param name="memberEmail">Optional member email for filter the result.</param>
        GetRequestInfo<PaginatedList<MemberModel>> GetMembersRequestInfo(string filter, ModelStatusFilter statusFilter, int pageNo, int pageSize, int? memberGroupId = null, string mobilePhoneNumber = null, string memberEmail = null);
        /// <summary>
        /// Gets the members asynchronous.
        /// </summary>
        /// <returns>The members asynchronous.</returns>
        /// <param name="filter">Filter text.</param>
        /// <param name="statusFilter">Model status filter.</param>
        /// <param name="memberGroupId">Member Group Id for filtering members.</param>
        /// <param name="pageNo">Current page number.</param>
        /// <param name="pageSize">Records per page.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="mobilePhoneNumber">Optional mobile phone number for filter the result.</param>
        /// <param name="memberEmail">Optional member email for filter the result.</param>
        Task<ServiceResult<PaginatedList<MemberModel>>> GetMembersAsync(string filter, ModelStatusFilter statusFilter, int pageNo, int pageSize, CancellationToken cancellationToken, int? memberGroupId = null, string mobilePhoneNumber = null, string memberEmail = null);

        /// <summary>
        /// Gets the update member request info.
        /// </summary>
        /// <returns>The update member request info.</returns>
        /// <param name="member">Member.</param>
        PutRequestInfo<bool> GetUpdateMemberRequestInfo(MemberProfileUpdateRequestModel member);


        /// <summary>
        /// Updates the member asynchronous.
        /// </summary>
        /// <returns>The member asynchronous.</returns>
        /// <param name="member">Member.</param>
        Task<ServiceResult<bool>> UpdateMemberAsync(MemberProfileUpdateRequestModel member);

        /// <summary>
        /// Gets the add member request info.
        /// </summary>
        /// <returns>The add member request info.</returns>
        /// <param name="member">Member.</param>
        PostRequestInfo<MemberLoginResponse> GetAddMemberRequestInfo(MemberSignUpRequestModel member);
        /// <summary>
        /// Adds the member asynchronous.
        /// </summary>
        /// <returns>The member asynchronous.</returns>
        /// <param name="member">Member.</param>
        Task<ServiceResult<MemberLoginResponse>> AddMemberAsync(MemberSignUpRequestModel member);

        /// <summary>
        /// Gets the delete member request info.
        /// </summary>
        /// <returns>The delete member request info.</returns>
        /// <param name="memberId">Member identifier.</param>
        DeleteRequestInfo<bool> GetDeleteMemberRequestInfo(long memberId);
        /// <summary>
        /// Deletes the member asynchronous.
        /// </summary>
        /// <returns>The member asynchronous.</returns>
        /// <param name="memberId">Member identifier.</param>
        Task<ServiceResult<bool>> DeleteMemberAsync(long memberId);

        /// <summary>
        /// Gets the delete member request info.
        /// </summary>
        /// <returns>The delete member request info.</returns>
        DeleteRequestInfo<bool> GetDeleteMemberRequestInfo();
        /// <summary>
        /// Deletes the member asynchronous.
        /// </summary>
        /// <returns>The member asynchronous.</returns>
        Task<ServiceResult<bool>> DeleteMemberAsync();
        /// <summary>
        /// Gets the toggle active member request info.
        /// </summary>
        /// <returns>The toggle active member request info.</returns>
        /// <param name="memberId">Member identifier.</param>
        PutRequestInfo<bool> GetToggleActiveMemberRequestInfo(long memberId);
        /// <summary>
        /// Toggles the active member asynchronous.
        /// </summary>
        /// <returns>The active member asynchronous.</returns>
        /// <param name="memberId">Member identifier.</param>
        Task<ServiceResult<bool>> ToggleActiveMemberAsync(long memberId);

        /// <summary>
        /// Gets the member by email.
        /// </summary>
        /// <returns>The member by email.</returns>
        /// <param name="memberEmail">Member email.</param>
        GetRequestInfo<PaginatedList<MemberModel>> GetMemberByEmailRequestInfo(string memberEmail);
        /// <summary>
        /// Gets the member by email.
        /// </summary>
        /// <returns>The member by email.</returns>
        /// <param name="email">Email.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberModel>> GetMemberByEmailAsync(string email, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the member request info.
        /// </summary>
        /// <returns>The member request info.</returns>
        /// <param name="memberId">Member identifier.</param>
        GetRequestInfo<MemberModel> GetMemberByIdRequestInfo(long memberId);
        /// <summary>
        /// Gets the member by identifier.
        /// </summary>
        /// <returns>The member by identifier.</returns>
        /// <param name="memberId">Member identifier.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberModel>> GetMemberByIdAsync(long memberId, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the loyalty products by identifier request info.
        /// </summary>
        /// <returns>The loyalty products by identifier request info.</returns>

        GetRequestInfo<PaginatedList<LoyaltyProductProgramTrackingModel>> GetLoyaltyProductsByIdRequestInfo();

        /// <summary>
        /// Gets the loyalty products by identifier.
        /// </summary>
        /// <returns>The loyalty products by identifier.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>

        Task<ServiceResult<PaginatedList<LoyaltyProductProgramTrackingModel>>> GetLoyaltyProductsByIdAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the resend member email confirmation request info.
        /// </summary>
        /// <returns>The resend member email confirmation request info.</returns>
        /// <param name="email">Email.</param>

        PostRequestInfo<bool> GetResendMemberEmailConfirmationRequestInfo(string email);
        /// <summary>
        /// Resends the member email confirmation asynchronous.
        /// </summary>
        /// <returns>The member email confirmation asynchronous.</returns>
        /// <param name="email">Email.</param>
        Task<ServiceResult<bool>> ResendMemberEmailConfirmationAsync(string email);
        /// <summary>
        /// Gets the resend forgot password request info.
        /// </summary>
        /// <returns>The resend forgot password request info.</returns>
        /// <param name="email">Email.</param>
        PostRequestInfo<bool> GetResendForgotPasswordRequestInfo(string email);
        /// <summary>
        /// Resends the forgot password asynchronous.
        /// </summary>
        /// <returns>The forgot password asynchronous.</returns>
        /// <param name="email">Email.</param>
        Task<ServiceResult<bool>> ResendForgotPasswordAsync(string email);

        /// <summary>
        /// Gets the member by card number request info.
        /// </summary>
        /// <returns>The member by card number request info.</returns>
        /// <param name="cardNumber">Card number.</param>
        GetRequestInfo<PaginatedList<MemberModel>> GetMemberByCardNumberRequestInfo(string cardNumber);
        /// <summary>
        /// Gets the member by card number asynchronous.
        /// </summary>
        /// <returns>The member by card number asynchronous.</returns>
        /// <param name="cardNumber">Card number.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberModel>> GetMemberByCardNumberAsync(string cardNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the member tiers request info.
        /// </summary>
        /// <returns>The member tiers request info.</returns>
        GetRequestInfo<PaginatedList<MemberTierModel>> GetMemberTiersRequestInfo();
        /// <summary>
        /// Gets the member tiers asynchronous.
        /// </summary>
        /// <returns>The member tiers asynchronous.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<PaginatedList<MemberTierModel>>> GetMemberTiersAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the member by social media identifier request info.
        /// </summary>
        /// <returns>The member by social media identifier request info.</returns>
        /// <param name="socialMediaId">Social media identifier.</param>
        /// <param name="appId">The Id of a social media application.</param>
        GetRequestInfo<SocialMediaMemberModel> GetMemberBySocialMediaIdRequestInfo(string socialMediaId, int appId);

        /// <summary>
        /// Gets the member by social media identifier.
        /// </summary>
        /// <returns>The member by social media identifier.</returns>
        /// <param name="socialMediaId">Social media identifier.</param>
        /// <param name="appId">The Id of a social media application.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<SocialMediaMemberModel>> GetMemberBySocialMediaIdAsync(string socialMediaId, int appId, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the create social media member request info.
        /// </summary>
        /// <returns>The create social media member request info.</returns>
        /// <param name="request">Request.</param>
        PostRequestInfo<CreateSocialMediaMemberResponse> GetCreateSocialMediaMemberRequestInfo(CreateSocialMediaMemberRequest request);
        /// <summary>
        /// Creates the social media member asynchronous.
        /// </summary>
        /// <returns>The social media member asynchronous.</returns>
        /// <param name="request">Request.</param>
        Task<ServiceResult<CreateSocialMediaMemberResponse>> CreateSocialMediaMemberAsync(CreateSocialMediaMemberRequest request);

        /// <summary>
        /// Gets the member points pools request info.
        /// </summary>
        /// <returns>The member points pools request info.</returns>
        GetRequestInfo<PaginatedList<MemberPointsPoolModel>> GetMemberPointsPoolsRequestInfo();
        /// <summary>
        /// Gets the member points pools asynchronous.
        /// </summary>
        /// <returns>The member points pools asynchronous.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<PaginatedList<MemberPointsPoolModel>>> GetMemberPointsPoolsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the loyalty product program trackings request info.
        /// </summary>
        /// <returns>The loyalty product program trackings request info.</returns>
        GetRequestInfo<PaginatedList<GetLoyaltyProductProgramBusinessModel>> GetLoyaltyProductProgramTrackingsRequestInfo();
        /// <summary>
        /// Gets the loyalty product program trackings asynchronous.
        /// </summary>
        /// <returns>The loyalty product program trackings asynchronous.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<PaginatedList<GetLoyaltyProductProgramBusinessModel>>> GetLoyaltyProductProgramTrackingsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the current user request info.
        /// </summary>
        /// <returns>The current user request info.</returns>
        GetRequestInfo<MemberAuthData> GetCurrentUserRequestInfo();
        /// <summary>
        /// Gets the current user.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberAuthData>> GetCurrentUserAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the change password request info.
        /// </summary>
        /// <returns>The change password request info.</returns>
        /// <param name="changeMemberPasswordRequest">Change member password request.</param>
        PutRequestInfo<bool> GetChangePasswordRequestInfo(ChangeMemberPasswordRequest changeMemberPasswordRequest);
        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <returns>The password.</returns>
        /// <param name="changeMemberPasswordRequest">Change member password request.</param>
        Task<ServiceResult<bool>> ChangePasswordAsync(ChangeMemberPasswordRequest changeMemberPasswordRequest);

        /// <summary>
        /// Gets the resend email receipt request ingo.
        /// </summary>
        /// <returns>The resend email receipt request ingo.</returns>
        /// <param name="transactionId">Transaction identifier.</param>
        PostRequestInfo<bool> GetResendEmailReceiptRequestIngo(long transactionId);
        /// <summary>
        /// Resends the email receipt asynchronous.
        /// </summary>
        /// <returns>The email receipt asynchronous.</returns>
        /// <param name="transactionId">Transaction identifier.</param>
        Task<ServiceResult<bool>> ResendEmailReceiptAsync(long transactionId);

        /// <summary>
        /// Gets the loyalty programs request info.
        /// </summary>
        /// <returns>The loyalty programs request info.</returns>
        GetRequestInfo<IEnumerable<LoyaltyProgramBusinessModel>> GetLoyaltyProgramsRequestInfo();
        /// <summary>
        /// Gets the loyalty programs.
        /// </summary>
        /// <returns>The loyalty programs.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<IEnumerable<LoyaltyProgramBusinessModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the redeemable points request info.
        /// </summary>
        /// <returns>The redeemable points request info.</returns>
        GetRequestInfo<RedeemablePoints> GetRedeemablePointsRequestInfo();
        /// <summary>
        /// Gets the redeemable points.
        /// </summary>
        /// <returns>The redeemable points.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<RedeemablePoints>> GetRedeemablePointsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the discount dollars request info.
        /// </summary>
        /// <returns>The discount dollars request info.</returns>
        GetRequestInfo<MemberDiscountDollarsModel> GetDiscountDollarsRequestInfo();
        /// <summary>
        /// Gets the discount dollars.
        /// </summary>
        /// <returns>The discount dollars.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberDiscountDollarsModel>> GetDiscountDollarsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the delivery addresses request info.
        /// </summary>
        /// <returns>The delivery addresses request info.</returns>
        GetRequestInfo<IEnumerable<MemberDeliveryAddressResponseModel>> GetDeliveryAddressesRequestInfo();

        /// <summary>
        /// Gets the delivery addresses async.
        /// </summary>
        /// <returns>The delivery addresses async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<IEnumerable<MemberDeliveryAddressResponseModel>>> GetDeliveryAddressesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the create delivery address request info.
        /// </summary>
        /// <returns>The create delivery address request info.</returns>
        /// <param name="requestModel">Request model.</param>
        PostRequestInfo<MemberDeliveryAddressResponseModel> GetCreateDeliveryAddressRequestInfo(UpdateMemberDeliveryAddressRequestModel requestModel);
        /// <summary>
        /// Creates the delivery address async.
        /// </summary>
        /// <returns>The delivery address async.</returns>
        /// <param name="requestModel">Request model.</param>
        Task<ServiceResult<MemberDeliveryAddressResponseModel>> CreateDeliveryAddressAsync(UpdateMemberDeliveryAddressRequestModel requestModel);

        /// <summary>
        /// Gets the edit delivery address request info.
        /// </summary>
        /// <returns>The edit delivery address request info.</returns>
        /// <param name="id">Address Id.</param>
        /// <param name="requestModel">Request model.</param>
        PutRequestInfo<MemberDeliveryAddressResponse> GetEditDeliveryAddressRequestInfo(long id, UpdateMemberDeliveryAddressRequestModel requestModel);
        /// <summary>
        /// Edits the delivery address async.
        /// </summary>
        /// <returns>The delivery address async.</returns>
        /// <param name="id">Address Id.</param>
        /// <param name="requestModel">Request model.</param>
        Task<ServiceResult<MemberDeliveryAddressResponse>> EditDeliveryAddressAsync(long id, UpdateMemberDeliveryAddressRequestModel requestModel);

        /// <summary>
        /// Gets the delete delivery address request info.
        /// </summary>
        /// <returns>The delete delivery address request info.</returns>
        /// <param name="id">Address Id.</param>
        DeleteRequestInfo<MemberDeliveryAddressResponse> GetDeleteDeliveryAddressRequestInfo(long id);
        /// <summary>
        /// Deletes the delivery address async.
        /// </summary>
        /// <returns>The delivery address async.</returns>
        /// <param name="id">Address Id.</param>
        Task<ServiceResult<MemberDeliveryAddressResponse>> DeleteDeliveryAddressAsync(long id);

        /// <summary>
        /// Gets the account balance request info.
        /// </summary>
        /// <returns>The account balance request info.</returns>
        GetRequestInfo<MemberAccountBalanceModel> GetAccountBalanceRequestInfo();
        /// <summary>
        /// Gets the account balance async.
        /// </summary>
        /// <returns>The account balance async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<MemberAccountBalanceModel>> GetAccountBalanceAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the one time activate request info.
        /// </summary>
        /// <returns>The one time activate request info.</returns>
        /// <param name="singleIssueRewardRequest">Single issue reward request.</param>
        PostRequestInfo<SingleIssueRewardResponse> GetOneTimeActivateRequestInfo(SingleIssueRewardRequest singleIssueRewardRequest);
        /// <summary>
        /// One time activate.
        /// </summary>
        /// <returns>The activate.</returns>
        /// <param name="singleIssueRewardRequest">Single issue reward request.</param>
        Task<ServiceResult<SingleIssueRewardResponse>> OneTimeActivateAsync(SingleIssueRewardRequest singleIssueRewardRequest);

        /// <summary>
        /// Gets the apple wallet pass file request info.
        /// </summary>
        /// <returns>The apple wallet pass file request info.</returns>
        GetRequestInfo<NorratecFileResult> GetAppleWalletPassFileRequestInfo();
        /// <summary>
        /// Gets the apple wallet pass file async.
        /// </summary>
        /// <returns>The apple wallet pass file async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<NorratecFileResult>> GetAppleWalletPassFileAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the google wallet pass jwt request info.
        /// </summary>
        /// <returns>The google wallet pass jwt request info.</returns>
        GetRequestInfo<string> GetGoogleWalletPassJwtRequestInfo();
        /// <summary>
        /// Gets the google wallet pass jwt async.
        /// </summary>
        /// <returns>The google wallet pass jwt async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<string>> GetGoogleWalletPassJwtAsync(CancellationToken cancellationToken);
    }
}
