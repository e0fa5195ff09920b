using System;
using System.Data;

namespace Maticsoft.Web.account
{
    public class referpending : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected Wuqi.Webdiyer.AspNetPager pager;

        public string strWebSite = "";
        public string strUserID = "";
        private void initText()
        {
            if (!User.Identity.IsAuthenticated || User.Identity.Name == "")
            {
                Response.Redirect("Login.aspx");
            }
            DataSet ds = new DataSet();
            Maticsoft.BLL.UserInfo khbll = new Maticsoft.BLL.UserInfo();

            string strUsername = this.Page.User.Identity.Name;

            string strPath = Request.Url.AbsolutePath;

            // Single quotes are doubled so the user name stays inside the SQL string literal.
            ds = khbll.GetList(" Username='" + strUsername.Replace("'", "''") + "'");

            // If no row matches, strUserID keeps its empty default.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                strUserID = ds.Tables[0].Rows[0]["ID"].ToString();

            }

            strWebSite = Request.Url.AbsoluteUri;
            strWebSite = strWebSite.Substring(7);
            strWebSite = "http://" + strWebSite.Substring(0, strWebSite.IndexOf('/'));


        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {

                initText();

            }
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initText();
        }
    }
}
