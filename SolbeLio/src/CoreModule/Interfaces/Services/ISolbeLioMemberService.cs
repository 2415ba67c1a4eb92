using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Member reads are cached, and forceRefresh replaces the cached data. Most operations act on the
/// logged-in member, so no member id is passed, and they report success as a bool.
/// UpdateCurrentMemberAsync changes only the fields present in the update model and leaves all
/// others untouched.
/// </summary>
public interface ISolbeLioMemberService
{
    /// <summary>
    /// Gets the app member for the logged user
    /// </summary>
    /// <param name="forceRefresh">Refresh data in cache when it is out of date</param>
    Task<SolbeLioMember?> GetMemberAsync(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Checks the number together with its country id; the outcome is carried in
    /// MemberValidationResult rather than a bool.
    /// </summary>
    Task<MemberValidationResult> MobileNumberExistsAsync(string mobileNumber,
                                                         int mobilePhoneCountryId,
                                                         CancellationToken cancellationToken);

    /// <summary>
    /// The email counterpart of MobileNumberExistsAsync, returning the same result type.
    /// </summary>
    Task<MemberValidationResult> EmailExistsAsync(string emailAddress, CancellationToken cancellationToken);

    /// <summary>
    /// Update only the props of a member that are defined in <see cref="SolbeLioMemberUpdateModel"/>
    /// If a prop is not present in the <see cref="SolbeLioMemberUpdateModel"/> it will not be updated
    /// </summary>
    Task<bool> UpdateCurrentMemberAsync(SolbeLioMemberUpdateModel solbeLioUpdateModel, CancellationToken cancellationToken);

    /// <summary>
    /// Toggles the favourite state (set or unset) of a favorite location
    /// </summary>
    /// <param name="favouriteLocation">The location to be toggled</param>
    /// <param name="cancellationToken">The cancelation token</param>
    Task<bool> ToggleFavouriteLocationAsync(SolbeLioLocationModel favouriteLocation, CancellationToken cancellationToken);

    /// <summary>
    /// Change the password for the current logged in member
    /// </summary>
    Task<bool> ChangePasswordAsync(string oldPassword, string newPassword, CancellationToken cancellationToken);

    /// <summary>
    /// Update the email for the current logged in member
    /// </summary>
    Task<bool> UpdateEmailAsync(string emailAddress, CancellationToken cancellationToken);

    /// <summary>
    /// Updates the nutritional preferences for the current member
    /// </summary>
    Task<bool> UpdateNutritionalPreferencesAsync(IEnumerable<int> preferencesIds);

    /// <summary>
    /// Resend verification email to member
    /// </summary>
    Task<bool> ResendMemberEmailConfirmationAsync(string emailAddress, CancellationToken cancellationToken);

    /// <summary>
    /// Update only the member ReceivePromoAllowed
    /// </summary>
    Task<bool> UpdateReceivePromoAllowedAsync(bool receivePromoAllowed, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes the Account of the member
    /// </summary>
    Task<bool> DeleteAccountAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Send a forgot password email to the email address provided
    /// </summary>
    Task<bool> ResendForgotPasswordAsync(string emailAddress, CancellationToken cancellationToken);

    /// <summary>
    /// Points are returned as a decimal, so fractional amounts are possible.
    /// </summary>
    Task<decimal> GetRedeemablePointsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets Member delivery addresses
    /// </summary>
    Task<IReadOnlyCollection<NorratecAddressModel>> GetMemberDeliveryAddressesAsync(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Observes Member delivery addresses
    /// </summary>
    IObservable<IReadOnlyCollection<NorratecAddressModel>> ObserveMemberDeliveryAddresses(CancellationToken cancellationToken, bool forceRefresh = false);

    /// <summary>
    /// Delete member's delivery address
    /// </summary>
    Task DeleteAddressAsync(NorratecAddressModel addressModel, CancellationToken cancellationToken);

    /// <summary>
    /// Adds member delivery address
    /// </summary>
    Task<bool> AddAddressAsync(NorratecAddressModel addressModel);

    /// <summary>
    /// Updates member delivery address
    /// </summary>
    Task<bool> EditAddressAsync(NorratecAddressModel addressModel);

    /// <summary>
    /// Activate an OnTime voucher
    /// </summary>
    Task<bool> ActivateOnTimeVoucherAsync(string voucherCode, CancellationToken cancellationToken);
}
