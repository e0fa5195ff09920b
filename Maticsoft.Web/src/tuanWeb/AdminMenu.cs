using System;
using System.Web;

namespace tuanWeb
{
    /// <summary>
    /// 后台功能柱的菜单项：当前页的一项标记为选中(class="dangqian")
    /// </summary>
    public static class AdminMenu
    {
        /// <summary>
        /// 输出 /WebPage/ 下页面 page 的菜单项；请求的正是这页(不分大小写)时标为选中
        /// </summary>
        public static string Item(string page, string text)
        {
            // Request.Path excludes the query string, so parameters never affect which item is
            // marked.
            string path = HttpContext.Current.Request.Path;
            // The leading "/" keeps "list.aspx" from matching "userlist.aspx".
            string css = path.EndsWith("/" + page, StringComparison.OrdinalIgnoreCase) ? " class=\"dangqian\"" : string.Empty;
            return "<li" + css + "><a href=\"/WebPage/" + page + "\">" + text + "</a></li>";
        }
    }
}
