using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;

namespace Maticsoft.Web.WebPage
{
    public class logout : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Drops the forms-authentication ticket before redirecting, so the next request
            // arrives signed out.
            FormsAuthentication.SignOut();
            Response.Redirect("~/index.aspx");
            Response.End();


        }
    }
}
