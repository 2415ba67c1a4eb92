/*
 * Mutable container pairing one page of items with its page number and page size.
 */
using System.Collections.Generic;

namespace ApiService.Core.DTO
{
    public class PaginatedList<T>
    {
        #region Properties
        
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        public IEnumerable<T> Items { get; set; }
        
        #endregion
    }
}
