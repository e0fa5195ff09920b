using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;



using System.Web.UI.HtmlControls;
using Maticsoft.BLL;

namespace Maticsoft.Web.help
{
    public partial class faqs : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::tuan.Web.UserControls.helpmenu helpmenu1;
        /// <summary>
        /// Stays empty unless initPage finds the row. It is public so the markup can read it.
        /// </summary>
        public string strValue = "";

        private void initPage()
        {
            Maticsoft.BLL.Page pageBll = new Maticsoft.BLL.Page();
            string strWhere = " id='help_faqs'";
            DataSet ds = pageBll.GetList(strWhere);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                strValue = ds.Tables[0].Rows[0]["Value"].ToString();
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The page object is new on every request, so strValue is empty on postbacks.
            if (!this.Page.IsPostBack)
            {
                initPage();
            }
        }
    }
}
