namespace tuan.Web.WebPage.UserControls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    ///统计_团购模块
    /// </summary>
    public class Tongji_tuan : System.Web.UI.UserControl
    {
        /// <summary>
        /// Page_Load is empty; this statistics control does no server-side work while the page
        /// loads.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
