/*
 * Reports whether an online-order refund succeeded, which order it concerns, and the item ids
 * marked as refunded.
 */
using System.Collections.Generic;

namespace BusinessLogic.Core.Models
{
  public class OnlineOrderRefundResult
  {
    public bool IsSuccess { get; }

    public long OnlineOrderId { get; }

    public IEnumerable<long> ItemsMarkedAsRefunded { get; }

    public OnlineOrderRefundResult(bool isSuccess, long onlineOrderId, IEnumerable<long> itemsMarkedAsRefunded)
    {
      IsSuccess = isSuccess;
      OnlineOrderId = onlineOrderId;
      ItemsMarkedAsRefunded = itemsMarkedAsRefunded;
    }
  }
}
