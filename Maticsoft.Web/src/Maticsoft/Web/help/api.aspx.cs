using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using tuan.Web.UserControls;

namespace Maticsoft.Web.help
{
    public partial class api : FBasePage
    {
        public string strValue = "";
        private void initPage()
        {
            BLL.Page page = new BLL.Page();
            string sqlWhere = " id='help_api'";
            DataSet ds = page.GetList(sqlWhere);
            // With no help_api row, strValue stays empty and the page shows nothing.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                strValue = ds.Tables[0].Rows[0]["Value"].ToString();


            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loaded only on the first request. Fields are rebuilt on every request, so after a
            // postback strValue is empty.
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }
    }
}
