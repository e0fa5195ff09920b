using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 系统用户——功能柱
/// </summary>

namespace tuan.Web.WebPage.UserControls
{
    public partial class YongHu1 : System.Web.UI.UserControl
    {
        /// <summary>
        /// Nothing runs on load; the control renders from its markup alone.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
