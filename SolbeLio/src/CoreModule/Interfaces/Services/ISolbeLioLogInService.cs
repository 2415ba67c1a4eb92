namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// The mobile number is read together with its country id; the bool reports whether sign in
/// succeeded.
/// </summary>
public interface ISolbeLioLogInService
{
    /// <summary>
    /// Sign in method of the app
    /// </summary>
    /// <param name="mobileNumber">Mobile number that will be used to login</param>
    /// <param name="mobilePhoneCountryId">The country id the Mobile number belongs to</param>
    /// <param name="password">Password that will be used to login</param>
    /// <param name="cancellationToken">A token that allows cancellation of the sign in operation</param>
    Task<bool> LogInAsync(string mobileNumber,
                          int mobilePhoneCountryId,
                          string password,
                          CancellationToken cancellationToken);
}
