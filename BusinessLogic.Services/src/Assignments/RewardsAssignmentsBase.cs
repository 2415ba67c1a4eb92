/*
 * Base for assignments that load a loyalty member's active rewards and publish them as one
 * collection of reward models. Derived classes supply the subject and the default value.
 * ObserveRewards and GetRewardsAsync both build a fresh request stamped with the current local
 * time and run it through the base assignment, one as a stream and one as a single awaited result.
 * TryGetResponse reshapes a successful response, moving its product rewards into the menu-flow
 * reward list.
 */
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.Rewards;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Models;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace BusinessLogic.Services.Assignments
{
	public abstract class RewardsAssignmentsBase<TSubject> : ArgumentlessTransparentServiceAssignment<TSubject, IReadOnlyCollection<NorratecRewardBase>, GetMemberRewardsResponseModel>
		where TSubject : MitarelSubject<IReadOnlyCollection<NorratecRewardBase>>
    {
		private readonly ILoyaltyMemberService _loyaltyMemberService;

		protected RewardsAssignmentsBase(
            TSubject subject, 
            IReadOnlyCollection<NorratecRewardBase> defaultValue, 
            IRequestHandler requestHandler, 
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, 
            IMitarelLogger logger, 
            IMitarelInternetConnectionHelper mitarelInternetConnectionHelper, 
            ILoyaltyMemberService loyaltyMemberService) 
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider, logger, mitarelInternetConnectionHelper) 
            => _loyaltyMemberService = loyaltyMemberService;

		public IObservable<IReadOnlyCollection<NorratecRewardBase>> ObserveRewards(CancellationToken cancellationToken, bool forceRefresh = false)
			=> RunWithObservable(GetMemberRewardsRequestInfo(), cancellationToken, forceRefresh);

        public async Task<IReadOnlyCollection<NorratecRewardBase>> GetRewardsAsync(CancellationToken cancellationToken, bool forceRefresh = false) 
			=> await RunAsync(GetMemberRewardsRequestInfo(), cancellationToken, forceRefresh);

		/// <summary>
		/// When the call is unsuccessful, only Result.Failure is returned and the response is left
		/// untouched.
		/// </summary>
		protected override Result<GetMemberRewardsResponseModel, Error> TryGetResponse(ServiceResult<GetMemberRewardsResponseModel> serviceResult)
		{
			if (!serviceResult.IsSuccess)
			{
				return Result<GetMemberRewardsResponseModel, Error>.Failure;
			}

			// Converts product rewards into menu-flow form, then replaces the product list with an
			// empty one so the same rewards are not carried twice.
			var productRewardsToMenus = serviceResult.Response.ProductRewards.ToMemberMenuFlowRewardModels();
			serviceResult.Response.ProductRewards = new List<MemberProductRewardModel>();

			// Appends the converted rewards after the existing menu-flow rewards. The response
			// object is changed in place, so anything else holding serviceResult also sees the
			// merged list and the emptied product list.
			serviceResult.Response.MenuFlowRewards = 
						 serviceResult
						 .Response
						 .MenuFlowRewards
						 .Concat(productRewardsToMenus)
						 .ToList();
                
			return serviceResult.Response;
		}

		/// <summary>
		/// DateTime.Now is read on every call, so each run, including a forced refresh, asks for
		/// the rewards active at that moment in local time.
		/// </summary>
		private GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRewardsRequestInfo()
			=> _loyaltyMemberService.GetMemberActiveRewardsRequestInfo(DateTime.Now.ToApiDateTime());
	}
}
