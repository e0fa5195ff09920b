using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.upLoad
{
    //分页
    public class PageSet
    {


        /// <summary>
        /// The caller's pds itself is changed and returned, with paging on and pageSize rows per
        /// page.
        /// </summary>
        public static PagedDataSource setPage(int pageSize, PagedDataSource pds)
        {
            PagedDataSource pds1 = new PagedDataSource();
            pds1 = pds;
            pds1.PageSize = pageSize;
            pds1.AllowPaging = true;
            return pds1;
        }


    }
}
