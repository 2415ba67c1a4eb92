using System;
using System.Threading;
using ApiService.Common.DTO;
using ApiService.DTO.Auth;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Service in charge of checking password policies.
    /// </summary>
    public interface IMemberSignUpPolicyService
    {
        /// <summary>
        /// Observes and returns the contents of the password policy configuration.
        /// </summary>
        /// <returns>The password policy changed.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        IObservable<MemberPasswordPolicyModel> ObservePasswordPolicy(CancellationToken cancellationToken);
    }
}
