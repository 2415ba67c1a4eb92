/*
 * Page number and page size for paged queries; neither is range-checked here.
 */
namespace ApiService.DTO.Args
{
    public class PagingArgs
    {
        public int PageNo { get; set; }
        public int PageSize { get; set; }
    }
}
