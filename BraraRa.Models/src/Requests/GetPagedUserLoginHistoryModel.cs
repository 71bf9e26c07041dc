/*
 * Requests one page of a user's login history by page number and page size.
 */
namespace BraraRa.Models.Requests
{
    public class GetPagedUserLoginHistoryModel
    {
        public string Username { get; set; }
        public int PageNum { get; set; }
        public int PageSize { get; set; }
    }
}
