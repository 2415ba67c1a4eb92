/*
 * Cached redeemable points for a member; the source's Points are stored as a decimal under the
 * name Value.
 */
using System;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache;

public class CacheableSolbeLioRedeemablePoints : CacheableItem
{
    public decimal Value { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableSolbeLioRedeemablePoints()
    {
    }

    public CacheableSolbeLioRedeemablePoints(SolbeLioRedeemablePoints redeemablePoints)
    {
        Value = redeemablePoints.Points;
    }
}
