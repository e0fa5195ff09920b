using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuan.Web.WebPage.UserControls;

namespace tuan.Web.WebPage
{
    /// <summary>
    /// 不可达区域说明
    /// </summary>
    public partial class logisticnocitys : tuanWeb.BBasepage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This page passes type 3 to the shared logistics control and does nothing else.
            logistics1.SetType(3);
        }
    }
}
