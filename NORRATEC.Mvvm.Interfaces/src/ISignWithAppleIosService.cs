/*
 * Sign in with Apple. SignWithAppleAsync yields an AppleAccount, and GetCredentialStateAsync
 * checks the credential state for a user id.
 */
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.Models;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface ISignWithAppleIosService
    {
        bool IsAvailable { get; }

        Task<AppleAccount> SignWithAppleAsync();

        Task<SignWithAppleCredentialState> GetCredentialStateAsync(string userId);
    }
}
