using ApiService.DTO.Auth;
using StrongInject;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.Core.Abstractions.Subjects;

namespace ApiService.Services.Subjects
{
    /// <summary>
    /// The value of this subject should update on first readings of member login policies and
    /// because not keeping the value cached, every time the app is started the policy needs to be updated.
    /// </summary>
    public class MemberSignUpPolicySubject : MitarelBehaviorSubject<MemberSignUpPolicyModel>
    {
        /// <summary>
        /// Starts as null and is not cached, so each app start has null until the policy is read
        /// again.
        /// </summary>
        public MemberSignUpPolicySubject() : base(null)
        {
        }
    }
}
