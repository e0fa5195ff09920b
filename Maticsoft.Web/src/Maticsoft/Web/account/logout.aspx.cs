using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.account
{
    public class logout : tuanWeb.FBasePage
    {
        protected HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Sign-out runs only on the first request, so a postback leaves the session alone.
            if (!Page.IsPostBack)
            {
                // The forms ticket is cleared before the redirect to Login.aspx.
                System.Web.Security.FormsAuthentication.SignOut();
                GetRefer();
                string username = UserName;
                SetSuccess("退出管理成功！");
                Response.Redirect("Login.aspx");
            }
        }
    }
}
