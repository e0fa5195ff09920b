using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;

namespace Maticsoft.Web.account
{
    public partial class referdone : FBasePage
    {
        public string strUserID = "";
        public string strWebSite = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initText();
            }
        }

        private void initText()
        {
            if ((this.Page.User.Identity.IsAuthenticated) && (this.Page.User.Identity.Name != ""))
            {

            }
            else
            {
                // Response.Redirect ends the response, so the lookup below runs only for signed-in
                // users.
                Response.Redirect("Login.aspx");
            }

            DataSet ds = new DataSet();
            Maticsoft.BLL.UserInfo UserInfoBll = new Maticsoft.BLL.UserInfo();
            string strName = this.Page.User.Identity.Name;
            string path = Request.Url.AbsolutePath;
            // Single quotes are doubled so the name can sit inside the quoted filter.
            ds = UserInfoBll.GetList(" Username='" + strName.Replace("'", "''") + "'");

            if (null != ds && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // strUserID stays empty when no user row matches.
                strUserID = ds.Tables[0].Rows[0]["ID"].ToString();
            }
            strWebSite = Request.Url.AbsoluteUri;
            strWebSite = strWebSite.Substring(7);
            strWebSite = "http://" + strWebSite.Substring(0, strWebSite.IndexOf('/'));
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initText();
        }
    }
}
