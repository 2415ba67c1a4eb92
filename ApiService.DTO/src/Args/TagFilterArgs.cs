/*
 * Tag ids to include and to exclude when filtering; either list may be null.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Args
{
    public class TagFilterArgs
    {
        public IEnumerable<long> IncludeTagIds { get; set; }
        public IEnumerable<long> ExcludeTagIds { get; set; }
    }
}
