using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.about
{
    public partial class us : tuanWeb.FBasePage
    {
        public string name = "";
        public string strNav = "";
        public string strValue = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The fields are filled only on the first request. On a postback, name and strValue
            // stay empty.
            if (!IsPostBack)
            {
                initPage();
            }
        }
        private void initPage()
        {
            // Without ASSystem, name stays empty.
            if (ASSystem != null)
            {
                name = ASSystem.abbreviation;
            }

            Maticsoft.BLL.Page p = new Maticsoft.BLL.Page();
            string sqlWhere = " id='about_us'";
            DataSet ds = p.GetList(sqlWhere);
            // If no row has id about_us, strValue stays empty.
            if(ds!=null&&ds.Tables.Count>0&&ds.Tables[0].Rows.Count>0)
            {
                strValue = ds.Tables[0].Rows[0]["Value"].ToString();
            }

        }
    }
}
