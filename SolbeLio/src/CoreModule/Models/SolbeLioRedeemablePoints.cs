/*
 * Wraps a redeemable points amount, built directly or from the cached form's Value.
 */
namespace SolbeLio.CoreModule.Models;

public record SolbeLioRedeemablePoints(decimal Points)
{
    public SolbeLioRedeemablePoints(SolbeLio.CoreModule.Cache.CacheableSolbeLioRedeemablePoints cacheableSolbeLioRedeemablePoints)
        : this(cacheableSolbeLioRedeemablePoints.Value) { }
}
