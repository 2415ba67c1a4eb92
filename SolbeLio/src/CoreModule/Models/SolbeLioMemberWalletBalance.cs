/*
 * Wraps a member wallet balance, built directly or copied from the cached form's Value.
 */
namespace SolbeLio.CoreModule.Models;

public record SolbeLioMemberWalletBalance(decimal Balance)
{
    public SolbeLioMemberWalletBalance(SolbeLio.CoreModule.Cache.CacheableSolbeLioMemberWalletBalance cacheableSolbeLioMemberWalletBalance)
        : this(cacheableSolbeLioMemberWalletBalance.Value) { }
}
