/*
 * Reads the sign-up policy through MemberSignUpPolicyAssignment and hands back only its password
 * policy. It can do this either as an ongoing stream or as a single awaited value.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using ApiService.Services.Assignments;

namespace ApiService.Services
{
    public class MemberSignUpPolicyService : IMemberSignUpPolicyService
    {
        private readonly MemberSignUpPolicyAssignment _memberSignUpPolicyAssignment;

        public MemberSignUpPolicyService(MemberSignUpPolicyAssignment memberSignUpPolicyAssignment)
        {
            _memberSignUpPolicyAssignment = memberSignUpPolicyAssignment;
        }

        /// <summary>
        /// Each emitted sign-up policy is projected to its PasswordPolicy. A null policy emits null
        /// rather than ending the stream.
        /// </summary>
        public IObservable<MemberPasswordPolicyModel> ObservePasswordPolicy(
            CancellationToken cancellationToken) =>
            _memberSignUpPolicyAssignment.ObserveMemberSignUpPolicy(cancellationToken)
                .Select(x => x?.PasswordPolicy);

        /// <summary>
        /// This awaits one fetch of the sign-up policy and returns its PasswordPolicy property.
        /// </summary>
        public async Task<MemberPasswordPolicyModel> GetPasswordPolicyAsync(
            CancellationToken cancellationToken) =>
            (await _memberSignUpPolicyAssignment
                .GetMemberSignUpPolicyAsync(cancellationToken)).PasswordPolicy;
    }
}
