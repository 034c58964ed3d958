/*
 * Paging data for a list: current page, page size, page count and total item count.
 */
namespace SolnoVo.Contract.Models.Basic
{
    public class PageModel
    {
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public int TotalPage { get; set; }
        public long TotalCount { get; set; }
    }
}
