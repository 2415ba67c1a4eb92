/*
 * Filter and paging arguments for querying online orders by location, placed date, pickup date and
 * status.
 */
using System;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public struct OnlineOrderRequestArgs
    {
        public IEnumerable<int> LocationNo { get; set; }
        public DateTime? DatePlacedBefore { get; set; }
        public DateTime? DatePlacedAfter { get; set; }
        public DateTime? PickupDateBefore { get; set; }
        public DateTime? PickupDateAfter { get; set; }
        /// <summary>
        /// This is a struct, so PageNo and PageSize are 0 unless set; the nullable filters and the
        /// sequence filters are null unless set.
        /// </summary>
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// Filter by status/es
        /// </summary>
        public IEnumerable<int> Status { get; set; }
        public bool? IncludeSameAppOrdersOnly { get; set; }
    }
}
