using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace tuan.Web.UserControls
{
    public partial class helpmenu : tuanWeb.BaseUserControl
    {
        /// <summary>
        /// Starts empty; nothing in this file assigns it.
        /// </summary>
        protected string strNav = string.Empty;
        /// <summary>
        /// Only passes load on to the base control.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
