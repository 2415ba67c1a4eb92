/*
 * States that GetCredentialStateAsync can report for a user id.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
    public enum SignWithAppleCredentialState
    {
        Unknown,
        Authorized,
        Revoked,
        NotFound,
        Transferred
    }
}
