using System;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using tuanWeb;

namespace Maticsoft.Web.biz
{
    public class logout : FBasePage
    {
        protected HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only a non-postback request logs out; the redirect then ends the request.
            if (!Page.IsPostBack)
            {
                ClearCookie();
                SetSuccess("退出商户管理成功！");
                Response.Redirect("login.aspx");
            }

        }
    }
}
