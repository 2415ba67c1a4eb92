/*
 * Cached wallet balance for a member; the source's Balance is stored under the name Value, so
 * readers of this type use Value.
 */
using System;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache;

public class CacheableSolbeLioMemberWalletBalance : CacheableItem
{
    public decimal Value { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheableSolbeLioMemberWalletBalance()
    {
    }

    public CacheableSolbeLioMemberWalletBalance(SolbeLioMemberWalletBalance walletBalance)
    {
        Value = walletBalance.Balance;
    }
}
