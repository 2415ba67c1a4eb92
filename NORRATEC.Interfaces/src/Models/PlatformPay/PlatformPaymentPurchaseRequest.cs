using System.Collections.Generic;
using System.Linq;

namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// A payment asked of the device wallet: the total, and for an order its id, lines, discount, tip
/// and tax. A top-up carries the total only.
/// </summary>
public sealed class PlatformPaymentPurchaseRequest
{
    public PlatformPaymentPurchaseRequest(decimal total)
    {
        Total = total;
        Items = Enumerable.Empty<PlatformPaymentItem>();
    }

    public PlatformPaymentPurchaseRequest(long onlineOrderId, IEnumerable<PlatformPaymentItem> items, decimal total,
        decimal? discount, decimal? tip, decimal? tax)
    {
        OnlineOrderId = onlineOrderId;
        Items = items.ToList();
        Total = total;
        Discount = discount;
        Tip = tip;
        Tax = tax;
    }

    public long? OnlineOrderId { get; }

    public IEnumerable<PlatformPaymentItem> Items { get; }

    public decimal Total { get; }

    public decimal? Discount { get; }

    public decimal? Tip { get; }

    public decimal? Tax { get; }
}
