/*
 * Cached past order that keeps only the online order of a PastOrderModel and no other part of it.
 */
using System;
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache;

public class CacheablePastOrderModel : CacheableItem
{
    public OnlineOrderBusinessModel OnlineOrder { get; set; }

    /// <summary>
    /// For LiteDB serialization purposes only
    /// </summary>
    [Obsolete("For LiteDB serialization purposes only")]
    public CacheablePastOrderModel()
    {
    }

    public CacheablePastOrderModel(PastOrderModel pastOrderModel)
    {
        OnlineOrder = pastOrderModel.OnlineOrder;
    }
}
