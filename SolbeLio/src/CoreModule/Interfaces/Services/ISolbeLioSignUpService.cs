using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Sign-up runs in order: send a code, verify it, then register the member.
/// </summary>
public interface ISolbeLioSignUpService
{
    /// <summary>
    /// Send a verification code to a mobile number.
    /// </summary>
    /// <param name="mobileNumber">Mobile number for signup</param>
    /// <param name="phoneNumberCountryId">Phone Number Country ID</param>
    Task SendVerificationCodeAsync(string mobileNumber, int phoneNumberCountryId, CancellationToken cancellationToken);

    /// <summary>
    /// Verify the SMS code sent via SendVerificationCodeAsync.
    /// </summary>
    /// <param name="code">SMS code</param>
    /// <param name="mobileNumber">Mobile number</param>
    /// <param name="phoneNumberCountryPrefix">Phone Number Country Prefix</param>
    /// <returns>Returns true if memberId is null. Null memberId indicates there is no member account associated with the phone number.</returns>
    Task<bool> VerifyCodeAsync(string code, string mobileNumber, int? phoneNumberCountryPrefix, CancellationToken cancellationToken);

    /// <summary>
    /// Register a new member.
    /// </summary>
    /// <param name="newMember">New member model.</param>
    Task<bool> RegisterMemberAsync(NewSolbeLioMember newMember, CancellationToken cancellationToken);
}
