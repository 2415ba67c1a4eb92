/*
 * Checks that LoyaltyMemberBusinessLogic keeps redeemed rewards apart from active ones when it
 * caches member rewards. The proxy service answers every call with a reward for product 7 only
 * when its second argument is true. Each test instance gets its own CacheService file under a
 * fresh temp directory, which Dispose removes along with the directory.
 */
using System.Reflection;
using ApiService.Common.DTO;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using BusinessLogic.Services;
using MITAREL.PersistentStorage;

namespace Tests.BusinessLogic.Services;

/// <summary>
/// The member's rewards through the business logic, with the app's cache and a loyalty service that
/// holds one redeemed product reward.
/// </summary>
public sealed class LoyaltyMemberRewardsTests : IDisposable
{
    public class LoyaltyMemberService : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            var includeAlreadyRedeemed = (bool)args![1]!;
            return Task.FromResult(new ServiceResult<GetMemberRewardsResponseModel>(new GetMemberRewardsResponseModel
            {
                ProductRewards = includeAlreadyRedeemed ? [new MemberProductRewardModel { ProductId = 7 }] : []
            }));
        }
    }

    private readonly string _cacheDirectory = Path.Combine(Path.GetTempPath(), "bl-rewards-" + Guid.NewGuid().ToString("N"));
    private readonly CacheService _cache;

    public LoyaltyMemberRewardsTests() => _cache = new CacheService(Path.Combine(_cacheDirectory, "cache.db"), () => [], TimeSpan.FromDays(1));

    public void Dispose()
    {
        _cache.Dispose();
        Directory.Delete(_cacheDirectory, true);
    }

    [Fact]
    public async Task Redeemed_rewards_come_only_to_a_call_that_asks_for_them_whatever_was_cached_before()
    {
        // The three calls alternate between asking for redeemed rewards and not asking, so a
        // cached answer served to the wrong kind of call would show up as a wrong count in one of
        // the results.
        var logic = new LoyaltyMemberBusinessLogic(DispatchProxy.Create<ILoyaltyMemberService, LoyaltyMemberService>(), null!, null!, _cache);

        var withRedeemed = await logic.GetMemberRewardsAsync(CancellationToken.None, includeAlreadyRedeemed: true);
        var active = await logic.GetMemberRewardsAsync(CancellationToken.None);
        var withRedeemedAgain = await logic.GetMemberRewardsAsync(CancellationToken.None, includeAlreadyRedeemed: true);

        Assert.Equal(7, Assert.Single(withRedeemed.Response!.ProductRewards).ProductId);
        Assert.Empty(active.Response!.ProductRewards);
        Assert.Equal(7, Assert.Single(withRedeemedAgain.Response!.ProductRewards).ProductId);
    }
}
