/*
 * Two account outcomes; Success is zero and so the default.
 */
namespace SolbeLio.ProfileModule.Enums;

public enum AccountDetailsResult
{
    Success,
    EmailVerificationRequired
}
