using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace tuan.Web.WebPage.UserControls
{
    /// <summary>
    /// This control has no server-side logic beyond the base UserControl.
    /// </summary>
    public class YingXiao : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
