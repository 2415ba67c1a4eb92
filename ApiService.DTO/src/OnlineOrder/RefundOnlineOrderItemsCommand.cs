/*
 * Names the original order and the ids of the items in it to be refunded.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
     public class RefundOnlineOrderItemsCommand
    {
        public long OriginalOnlineOrderId { get; set; }
        public IEnumerable<long> ItemsIdsToBeRefunded { get; set; }
    }
}
