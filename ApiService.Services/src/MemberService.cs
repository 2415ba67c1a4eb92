/*
 * Builds the HTTP request descriptions for member endpoints and runs them. Each Get…RequestInfo
 * method composes a URL from the inherited BaseUrl with Flurl path segments and query parameters,
 * and wraps it with an optional body in a GET, POST, PUT or DELETE request-info object typed by
 * the expected response. Each async method passes the matching description to the inherited
 * _requestHandler, or for the Apple wallet pass to the stream handler, and returns its
 * ServiceResult. The request-info builders are public, so callers can get a request without
 * running it. GET calls pass the caller's cancellation token; the PUT, POST and DELETE calls here
 * run without one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Core;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;

namespace ApiService.Services
{
    /// <summary>
    /// The class holds no state of its own beyond the injected stream handler. Everything else,
    /// including the base URL and the standard request handler, comes from TaskApiServiceBase.
    /// </summary>
    public class MemberService : TaskApiServiceBase, IMemberService
    {
        /// <summary>
        /// These constants are reused as URL path segments so that related endpoints share one
        /// spelling. For example, Members + My + DeliveryAddress gives
        /// ".../members/my/deliveryAddress".
        /// </summary>
        private const string Members = "members";
        private const string Member = "member";
        private const string Auth = "auth";
        private const string My = "my";
        private const string PersonalData = "personalData";
        /// <summary>
        /// This is used as the query parameter name in GetMembersRequestInfo and
        /// GetMemberByEmailRequestInfo, not as a path segment.
        /// </summary>
        private const string MemberEmail = "memberEmail";
        private const string Social = "social";
        private const string DeliveryAddress = "deliveryAddress";
        private const string AccountBalance = "accountBalance";
        private const string WalletPasses = "walletPasses";
        /// <summary>
        /// This handler is used only by GetAppleWalletPassFileAsync. Every other call goes through
        /// the base class's _requestHandler.
        /// </summary>
        private readonly IStreamRequestHandler _streamRequestHandler;

        public MemberService(IRequestHandler requestHandler, IStreamRequestHandler streamRequestHandler,
            IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
            _streamRequestHandler = streamRequestHandler;
        }

        /// <summary>
        /// The status filter is cast to int, so the enum goes out as its numeric value rather than
        /// its name. In Flurl, a null value passed to SetQueryParam leaves that parameter out. When
        /// memberGroupId, mobilePhoneNumber or memberEmail are not given, the URL carries only
        /// paging, statusFilter and whichever other values are set.
        /// </summary>
        public GetRequestInfo<PaginatedList<MemberModel>> GetMembersRequestInfo(
            string filter,
            ModelStatusFilter statusFilter,
            int pageNo,
            int pageSize,
            int? memberGroupId = null,
            string mobilePhoneNumber = null,
            string memberEmail = null) => new GetRequestInfo<PaginatedList<MemberModel>>(
            BaseUrl.AppendPathSegment(Members)
                .SetPagingArgsQueryParam(pageNo, pageSize)
                .SetQueryParam("statusFilter", (int) statusFilter)
                .SetQueryParam(MemberEmail, memberEmail)
                .SetQueryParam("filter", filter)
                .SetQueryParam("memberGroupId", memberGroupId)
                .SetQueryParam("mobilePhoneNumber", mobilePhoneNumber));

        /// <summary>
        /// The path contains "my" and no member id, so the target member is the one the request is
        /// made as. Compare GetDeleteMemberRequestInfo(long), which names a member explicitly.
        /// </summary>
        public PutRequestInfo<bool> GetUpdateMemberRequestInfo(
            MemberProfileUpdateRequestModel member)
            => new PutRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Members, My, PersonalData), member);

        /// <summary>
        /// Sign-up goes under the auth/member route rather than members. Its response type is a
        /// login response, not a bool.
        /// </summary>
        public PostRequestInfo<MemberLoginResponse> GetAddMemberRequestInfo(
            MemberSignUpRequestModel member)
            => new PostRequestInfo<MemberLoginResponse>(
                BaseUrl.AppendPathSegments(Auth, Member, "signup"), member);

        /// <summary>
        /// This overload deletes the member whose id is given, at members/{memberId}. The
        /// parameterless overload below targets members/my/personalData instead.
        /// </summary>
        public DeleteRequestInfo<bool> GetDeleteMemberRequestInfo(long memberId)
            => new DeleteRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Members, memberId));

        public DeleteRequestInfo<bool> GetDeleteMemberRequestInfo()
            => new DeleteRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Members, My, PersonalData));

        /// <summary>
        /// There is no body. The server is expected to flip the member's active flag, so calling it
        /// twice returns the member to its first state.
        /// </summary>
        public PutRequestInfo<bool> GetToggleActiveMemberRequestInfo(
            long memberId)
            => new PutRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Members, memberId, "toggleActive"));

        /// <summary>
        /// This uses the same members list endpoint as GetMembersRequestInfo, but with only the
        /// email filter set. The result is therefore a paginated list, which GetMemberByEmailAsync
        /// reduces to one member.
        /// </summary>
        public GetRequestInfo<PaginatedList<MemberModel>> GetMemberByEmailRequestInfo(
            string memberEmail)
            => new GetRequestInfo<PaginatedList<MemberModel>>(
                BaseUrl.AppendPathSegment(Members)
                    .SetQueryParam(MemberEmail, memberEmail));

        public GetRequestInfo<MemberModel> GetMemberByIdRequestInfo(long memberId)
        {
            // The id is not sent as a number. Its decimal text is UTF-8 encoded and then Base64
            // encoded. For example, memberId 42 becomes "42", then bytes 0x34 0x32, then "NDI=".
            // The request goes to members/uniqueCode/NDI=.
            var uniqueCode = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(memberId.ToString()));
            return new GetRequestInfo<MemberModel>(
                BaseUrl.AppendPathSegments(Members, "uniqueCode", uniqueCode));
        }

        /// <summary>
        /// Despite the method name, it takes no id. The path under members/my selects the current
        /// member's loyalty products.
        /// </summary>
        public GetRequestInfo<PaginatedList<LoyaltyProductProgramTrackingModel>> GetLoyaltyProductsByIdRequestInfo()
            => new GetRequestInfo<PaginatedList<LoyaltyProductProgramTrackingModel>>(
                BaseUrl.AppendPathSegments(Members, My, "LoyaltyProducts"));

        /// <summary>
        /// The email is sent in a JSON request body model rather than as a query parameter.
        /// </summary>
        public PostRequestInfo<bool> GetResendMemberEmailConfirmationRequestInfo(
            string email)
            => new PostRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Auth, Member, "resendEmailConfirmation"),
                new MemberEmailConfirmationRequestModel {MemberEmail = email});

        /// <summary>
        /// This follows the same pattern as the email-confirmation resend: a POST under auth/member
        /// with the email wrapped in a body model.
        /// </summary>
        public PostRequestInfo<bool> GetResendForgotPasswordRequestInfo(string email)
            => new PostRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Auth, Member, "resendForgotPasswordEmail"),
                new MemberForgotPasswordRequestModel { MemberEmail = email });

        /// <summary>
        /// This filters the members list by card number through the "memberCardNumber" query
        /// parameter. Callers get a list that GetMemberByCardNumberAsync reduces to its first
        /// entry.
        /// </summary>
        public GetRequestInfo<PaginatedList<MemberModel>> GetMemberByCardNumberRequestInfo(
            string cardNumber)
            => new GetRequestInfo<PaginatedList<MemberModel>>(
                BaseUrl.AppendPathSegment(Members)
                    .SetQueryParam("memberCardNumber", cardNumber));

        public GetRequestInfo<PaginatedList<MemberTierModel>> GetMemberTiersRequestInfo()
            => new GetRequestInfo<PaginatedList<MemberTierModel>>(
                BaseUrl.AppendPathSegments(Members, "memberTiers"));

        /// <summary>
        /// The social media id is a path segment and appId is a query parameter. For example, id
        /// "abc" and appId 3 give members/social/abc?appId=3.
        /// </summary>
        public GetRequestInfo<SocialMediaMemberModel> GetMemberBySocialMediaIdRequestInfo(
            string socialMediaId, int appId)
            => new GetRequestInfo<SocialMediaMemberModel>(
                BaseUrl.AppendPathSegments(Members, Social, socialMediaId)
                    .SetQueryParam("appId", appId));

        /// <summary>
        /// This posts to the same members/social route that the lookup above reads from, minus the
        /// id segment.
        /// </summary>
        public PostRequestInfo<CreateSocialMediaMemberResponse> GetCreateSocialMediaMemberRequestInfo(
            CreateSocialMediaMemberRequest request)
            => new PostRequestInfo<CreateSocialMediaMemberResponse>(
                BaseUrl.AppendPathSegments(Members, Social), request);

        public GetRequestInfo<PaginatedList<MemberPointsPoolModel>> GetMemberPointsPoolsRequestInfo()
            => new GetRequestInfo<PaginatedList<MemberPointsPoolModel>>(
                BaseUrl.AppendPathSegments(Members, My, "PoolPoints"));

        /// <summary>
        /// This is the only builder whose path does not start with members or auth. It appends
        /// "LoyaltyProductProgram" directly to BaseUrl.
        /// </summary>
        public GetRequestInfo<PaginatedList<GetLoyaltyProductProgramBusinessModel>> GetLoyaltyProductProgramTrackingsRequestInfo()
            => new GetRequestInfo<PaginatedList<GetLoyaltyProductProgramBusinessModel>>(BaseUrl.AppendPathSegment("LoyaltyProductProgram"));

        public GetRequestInfo<MemberAuthData> GetCurrentUserRequestInfo()
            => new GetRequestInfo<MemberAuthData>(
                BaseUrl.AppendPathSegments(Auth, Member, "currentUser"));

        public PutRequestInfo<bool> GetChangePasswordRequestInfo(
            ChangeMemberPasswordRequest changeMemberPasswordRequest)
            => new PutRequestInfo<bool>(BaseUrl.AppendPathSegments(Members, My, "changePassword"), changeMemberPasswordRequest);

        /// <summary>
        /// The transaction id is a path segment and no body is sent. For example, transactionId 7
        /// gives members/my/transactions/7/sendReceiptEmail.
        /// </summary>
        public PostRequestInfo<bool> GetResendEmailReceiptRequestIngo(long transactionId)
            => new PostRequestInfo<bool>(
                BaseUrl.AppendPathSegments(Members, My, "transactions", transactionId, "sendReceiptEmail"));

        /// <summary>
        /// The response is a plain IEnumerable, not a PaginatedList, so no paging data comes back.
        /// </summary>
        public GetRequestInfo<IEnumerable<LoyaltyProgramBusinessModel>> GetLoyaltyProgramsRequestInfo()
            => new GetRequestInfo<IEnumerable<LoyaltyProgramBusinessModel>>(
                BaseUrl.AppendPathSegments(Members, My, "LoyaltyProgramsProducts"));

        public GetRequestInfo<RedeemablePoints> GetRedeemablePointsRequestInfo()
            => new GetRequestInfo<RedeemablePoints>(
                BaseUrl.AppendPathSegments(Members, My, "RedeemablePoints"));

        public GetRequestInfo<MemberDiscountDollarsModel> GetDiscountDollarsRequestInfo()
            => new GetRequestInfo<MemberDiscountDollarsModel>(
                BaseUrl.AppendPathSegments(Members, My, "DiscountDollars"));

        public GetRequestInfo<IEnumerable<MemberDeliveryAddressResponseModel>> GetDeliveryAddressesRequestInfo()
            => new GetRequestInfo<IEnumerable<MemberDeliveryAddressResponseModel>>(
                BaseUrl.AppendPathSegments(Members, My, DeliveryAddress));

        /// <summary>
        /// Create and edit share UpdateMemberDeliveryAddressRequestModel as their body. Create
        /// posts to the collection path and edit puts to the collection path plus the address id.
        /// </summary>
        public PostRequestInfo<MemberDeliveryAddressResponseModel> GetCreateDeliveryAddressRequestInfo(
            UpdateMemberDeliveryAddressRequestModel requestModel)
            => new PostRequestInfo<MemberDeliveryAddressResponseModel>(
                BaseUrl.AppendPathSegments(Members, My, DeliveryAddress), requestModel);

        /// <summary>
        /// Edit and delete return MemberDeliveryAddressResponse, while create returns
        /// MemberDeliveryAddressResponseModel. Changing one type does not change the others.
        /// </summary>
        public PutRequestInfo<MemberDeliveryAddressResponse> GetEditDeliveryAddressRequestInfo(
            long id, UpdateMemberDeliveryAddressRequestModel requestModel)
            => new PutRequestInfo<MemberDeliveryAddressResponse>(
                BaseUrl.AppendPathSegments(Members, My, DeliveryAddress, id), requestModel);

        public DeleteRequestInfo<MemberDeliveryAddressResponse> GetDeleteDeliveryAddressRequestInfo(long id)
            => new DeleteRequestInfo<MemberDeliveryAddressResponse>(
                BaseUrl.AppendPathSegments(Members, My, DeliveryAddress, id));

        public GetRequestInfo<MemberAccountBalanceModel> GetAccountBalanceRequestInfo()
            => new GetRequestInfo<MemberAccountBalanceModel>(
                BaseUrl.AppendPathSegments(Members, My, AccountBalance));

        /// <summary>
        /// The request model is sent as the POST body to members/my/Rewards/OneTime/Activate.
        /// </summary>
        public PostRequestInfo<SingleIssueRewardResponse> GetOneTimeActivateRequestInfo(SingleIssueRewardRequest singleIssueRewardRequest)
            => new PostRequestInfo<SingleIssueRewardResponse>(
                BaseUrl.AppendPathSegments(Members, My, "Rewards", "OneTime", "Activate"), singleIssueRewardRequest);

        /// <summary>
        /// The Apple pass is requested as a file result. That is why GetAppleWalletPassFileAsync
        /// sends it through the stream handler rather than the standard one.
        /// </summary>
        public GetRequestInfo<NorratecFileResult> GetAppleWalletPassFileRequestInfo() =>
            new GetRequestInfo<NorratecFileResult>(BaseUrl.AppendPathSegments(Members, My, WalletPasses, "apple"));

        /// <summary>
        /// The Google variant is typed as string, so the response body is read as a string value
        /// rather than a file.
        /// </summary>
        public GetRequestInfo<string> GetGoogleWalletPassJwtRequestInfo() =>
            new GetRequestInfo<string>(BaseUrl.AppendPathSegments(Members, My, WalletPasses, "google"));

        /// <summary>
        /// The cancellation token sits between pageSize and the optional filters in this signature
        /// but is not part of the request info. The remaining arguments are passed to the builder
        /// in the order the builder declares them.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<MemberModel>>> GetMembersAsync(
            string filter,
            ModelStatusFilter statusFilter,
            int pageNo,
            int pageSize,
            CancellationToken cancellationToken,
            int? memberGroupId = null,
            string mobilePhoneNumber = null,
            string memberEmail = null) =>
            await _requestHandler.ExecuteAsync(GetMembersRequestInfo(
                filter,
                statusFilter,
                pageNo,
                pageSize,
                memberGroupId,
                mobilePhoneNumber,
                memberEmail), cancellationToken);

        /// <summary>
        /// Like the other update, create and delete calls here, no cancellation token is accepted
        /// or passed on.
        /// </summary>
        public async Task<ServiceResult<bool>> UpdateMemberAsync(
            MemberProfileUpdateRequestModel member) =>
            await _requestHandler.ExecuteAsync(GetUpdateMemberRequestInfo(member));

        public async Task<ServiceResult<MemberLoginResponse>> AddMemberAsync(
            MemberSignUpRequestModel member) =>
            await _requestHandler.ExecuteAsync(GetAddMemberRequestInfo(member));

        public async Task<ServiceResult<bool>> DeleteMemberAsync(long memberId) =>
            await _requestHandler.ExecuteAsync(GetDeleteMemberRequestInfo(memberId));

        public async Task<ServiceResult<bool>> DeleteMemberAsync() =>
            await _requestHandler.ExecuteAsync(GetDeleteMemberRequestInfo());

        public async Task<ServiceResult<bool>> ToggleActiveMemberAsync(long memberId) =>
            await _requestHandler.ExecuteAsync(GetToggleActiveMemberRequestInfo(memberId));

        /// <summary>
        /// The endpoint returns a page of matches and Map keeps only the first one. Items?. turns a
        /// null Items list into a null member. An empty list also gives null through
        /// FirstOrDefault, and when several members match, only the first is kept.
        /// </summary>
        public async Task<ServiceResult<MemberModel>> GetMemberByEmailAsync(string email,
            CancellationToken cancellationToken)
            => (await _requestHandler.ExecuteAsync(GetMemberByEmailRequestInfo(email), cancellationToken))
                .Map(response => response.Items?.FirstOrDefault());

        /// <summary>
        /// The caller passes a plain numeric id. The Base64 unique code is produced inside
        /// GetMemberByIdRequestInfo.
        /// </summary>
        public async Task<ServiceResult<MemberModel>> GetMemberByIdAsync(long memberId,
            CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberByIdRequestInfo(memberId), cancellationToken);

        public async Task<ServiceResult<PaginatedList<LoyaltyProductProgramTrackingModel>>> GetLoyaltyProductsByIdAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetLoyaltyProductsByIdRequestInfo(), cancellationToken);

        public async Task<ServiceResult<bool>> ResendMemberEmailConfirmationAsync(
            string email) =>
            await _requestHandler.ExecuteAsync(
                GetResendMemberEmailConfirmationRequestInfo(email));

        public async Task<ServiceResult<bool>> ResendForgotPasswordAsync(string email) =>
            await _requestHandler.ExecuteAsync(GetResendForgotPasswordRequestInfo(email));

        /// <summary>
        /// Like the email lookup, this maps the page of matches to its first member, or null when
        /// the list is empty. Items is read without the ?. used in GetMemberByEmailAsync.
        /// </summary>
        public async Task<ServiceResult<MemberModel>> GetMemberByCardNumberAsync(string cardNumber,
            CancellationToken cancellationToken) =>
            (await _requestHandler.ExecuteAsync(GetMemberByCardNumberRequestInfo(cardNumber), cancellationToken))
                .Map(response => response.Items.FirstOrDefault());

        public async Task<ServiceResult<PaginatedList<MemberTierModel>>> GetMemberTiersAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberTiersRequestInfo(), cancellationToken);

        /// <summary>
        /// Both the social media id and the app id are forwarded to the builder, which places one
        /// in the path and the other in the query.
        /// </summary>
        public async Task<ServiceResult<SocialMediaMemberModel>> GetMemberBySocialMediaIdAsync(string socialMediaId, int appId, CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberBySocialMediaIdRequestInfo(socialMediaId, appId), cancellationToken);

        public async Task<ServiceResult<CreateSocialMediaMemberResponse>> CreateSocialMediaMemberAsync(CreateSocialMediaMemberRequest request) =>
            await _requestHandler.ExecuteAsync(GetCreateSocialMediaMemberRequestInfo(request));

        public async Task<ServiceResult<PaginatedList<MemberPointsPoolModel>>> GetMemberPointsPoolsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberPointsPoolsRequestInfo(), cancellationToken);
    
        public async Task<ServiceResult<PaginatedList<GetLoyaltyProductProgramBusinessModel>>> GetLoyaltyProductProgramTrackingsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetLoyaltyProductProgramTrackingsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<MemberAuthData>> GetCurrentUserAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetCurrentUserRequestInfo(), cancellationToken);

        public async Task<ServiceResult<bool>> ChangePasswordAsync(ChangeMemberPasswordRequest changeMemberPasswordRequest) =>
            await _requestHandler.ExecuteAsync(GetChangePasswordRequestInfo(changeMemberPasswordRequest));

        /// <summary>
        /// This delegates to GetResendEmailReceiptRequestIngo, which builds the receipt-email POST
        /// for the given transaction.
        /// </summary>
        public async Task<ServiceResult<bool>> ResendEmailReceiptAsync(long transactionId) =>
            await _requestHandler.ExecuteAsync(GetResendEmailReceiptRequestIngo(transactionId));

        public async Task<ServiceResult<IEnumerable<LoyaltyProgramBusinessModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetLoyaltyProgramsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<RedeemablePoints>> GetRedeemablePointsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetRedeemablePointsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<MemberDiscountDollarsModel>> GetDiscountDollarsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetDiscountDollarsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<IEnumerable<MemberDeliveryAddressResponseModel>>> GetDeliveryAddressesAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetDeliveryAddressesRequestInfo(), cancellationToken);

        /// <summary>
        /// The returned ServiceResult carries the model the server sends back for the new address.
        /// </summary>
        public async Task<ServiceResult<MemberDeliveryAddressResponseModel>> CreateDeliveryAddressAsync(
            UpdateMemberDeliveryAddressRequestModel requestModel) =>
            await _requestHandler.ExecuteAsync(GetCreateDeliveryAddressRequestInfo(requestModel));

        public async Task<ServiceResult<MemberDeliveryAddressResponse>>
            EditDeliveryAddressAsync(long id, UpdateMemberDeliveryAddressRequestModel requestModel) =>
            await _requestHandler.ExecuteAsync(GetEditDeliveryAddressRequestInfo(id, requestModel));

        public async Task<ServiceResult<MemberDeliveryAddressResponse>> DeleteDeliveryAddressAsync(long id) =>
            await _requestHandler.ExecuteAsync(GetDeleteDeliveryAddressRequestInfo(id));

        /// <summary>
        /// This reads the current member's balance from members/my/accountBalance.
        /// </summary>
        public async Task<ServiceResult<MemberAccountBalanceModel>> GetAccountBalanceAsync(
            CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetAccountBalanceRequestInfo(), cancellationToken);

        public async Task<ServiceResult<SingleIssueRewardResponse>> OneTimeActivateAsync(SingleIssueRewardRequest singleIssueRewardRequest) =>
            await _requestHandler.ExecuteAsync(GetOneTimeActivateRequestInfo(singleIssueRewardRequest));

        /// <summary>
        /// Sent through the stream handler so the file content is returned as an NorratecFileResult.
        /// </summary>
        public async Task<ServiceResult<NorratecFileResult>> GetAppleWalletPassFileAsync(CancellationToken cancellationToken) =>
            await _streamRequestHandler.GetFileAsync(GetAppleWalletPassFileRequestInfo(), cancellationToken);

        /// <summary>
        /// Unlike the Apple pass, this goes through the standard _requestHandler. The string
        /// response is returned as the result value.
        /// </summary>
        public async Task<ServiceResult<string>> GetGoogleWalletPassJwtAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetGoogleWalletPassJwtRequestInfo(), cancellationToken);
    }
}
