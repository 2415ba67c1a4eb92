/*
 * Supplies the logged-in member's rewards through the base assignment's caching and request
 * machinery. Each response is mapped into menu-flow, sale-discount and item-discount rewards, and
 * only the NotRedeemed ones are kept. Before any API call, two checks run: the instance setting
 * that turns rewards on, and whether a member is logged in. The base request policy is consulted
 * only when both checks pass.
 */
using ApiService.Core.Interfaces;
using ApiService.DTO.Rewards;
using MITAREL.Agnostics.Extensions;
using BusinessLogic.Services.Assignments;
using BusinessLogic.Core.Models.Rewards;
using SolbeLio.RewardsModule.Extensions;
using ApiService.Interfaces;
using ApiService.Common.Interfaces;
using SolbeLio.RewardsModule.Subjects;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.RewardsModule.Assignments;

public sealed class SolbeLioRewardsAssignment : RewardsAssignmentsBase<SolbeLioRewardsSubject>
{
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;

    /// <summary>
    /// The base gets an empty reward list together with the shared request, semaphore, logging,
    /// connectivity and member services. The member subject and instance settings are kept only for
    /// the API check below.
    /// </summary>
    public SolbeLioRewardsAssignment(SolbeLioRewardsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
        IMitarelLogger logger, IMitarelInternetConnectionHelper norratecInternetConnectionHelper,
        ILoyaltyMemberService loyaltyMemberService, SolbeLioMemberSubject solbeLioMemberSubject, ISolbeLioInstanceSettings solbeLioInstanceSettings) :
        base(subject, Enumerable.Empty<NorratecRewardBase>().ToReadOnlyList(), requestHandler: requestHandler, serviceAssignmentSemaphoreProvider: serviceAssignmentSemaphoreProvider, logger: logger, mitarelInternetConnectionHelper: norratecInternetConnectionHelper, loyaltyMemberService: loyaltyMemberService)
    {
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
    }

    protected override ValueTask<IReadOnlyCollection<NorratecRewardBase>> ConvertPayloadToModelAsync(GetMemberRewardsResponseModel payload, object? argument, CancellationToken cancellationToken, bool forceRefresh)
    {
        // Drops every reward whose status is not NotRedeemed, so already redeemed rewards never
        // reach the cache or the UI.
        return ValueTask.FromResult<IReadOnlyCollection<NorratecRewardBase>>(payload.MapToSolbeLioRewards().Where(rewards => rewards.RedemptionStatus == RewardRedemptionStatus.NotRedeemed).ToReadOnlyList());
    }

    protected override ValueTask<bool> ShouldCallApiAsync(IReadOnlyCollection<NorratecRewardBase> cachedData, object? argument, ApiService.Core.Models.RequestInfoBase<GetMemberRewardsResponseModel> requestInfo, CancellationToken cancellationToken, bool forceRefresh)
    {
        // Both checks run before the base logic. With rewards disabled or no member logged in, no
        // request is made, even when forceRefresh is true.
        if (!_solbeLioInstanceSettings.IsRewardsEnabled || !_solbeLioMemberSubject.Value.IsMemberLogged())
        {
            return ValueTask.FromResult(false);
        }
        return base.ShouldCallApiAsync(cachedData, argument, requestInfo, cancellationToken, forceRefresh);
    }
}
