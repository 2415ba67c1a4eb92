/*
 * Gets the member sign-up policy with a request that the loyalty app service builds, returned
 * either as an observable or as one awaited value. Neither method takes a forceRefresh flag, so
 * both rely on what the base class does when that flag is left out.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace ApiService.Services.Assignments
{
    public class MemberSignUpPolicyAssignment : ArgumentlessTransparentServiceAssignment<MemberSignUpPolicySubject,MemberSignUpPolicyModel>
    {
        private readonly ILoyaltyAppService _loyaltyAppService;

        public MemberSignUpPolicyAssignment(
            MemberSignUpPolicySubject subject,
            IRequestHandler requestHandler,
            Common.Interfaces.IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper mitarelInternetConnectionHelper,
            ILoyaltyAppService loyaltyAppService)
            : base(subject, defaultValue: default, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper)
        {
            _loyaltyAppService = loyaltyAppService;
        }

        public IObservable<MemberSignUpPolicyModel> ObserveMemberSignUpPolicy(CancellationToken cancellationToken)
        {
            // A new request info is built on each call, and the observable and the awaited form
            // use the same request.
            return RunWithObservable(_loyaltyAppService.GetMemberSignUpPolicyRequestInfo(), cancellationToken);
        }

        public async Task<MemberSignUpPolicyModel> GetMemberSignUpPolicyAsync(CancellationToken cancellationToken)
        {
            return await RunAsync(_loyaltyAppService.GetMemberSignUpPolicyRequestInfo(), cancellationToken);
        }
    }
}
