using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
namespace Maticsoft.Web.help
{
    public class pendant : tuanWeb.FBasePage 
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected global::tuan.Web.UserControls.helpmenu helpmenu1;
        protected Literal litcity;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                initCity();
            }
        }
        /// <summary>
        /// 初始化城市
        /// </summary>
        private void initCity()
        {
            StringBuilder sb = new StringBuilder();
            DataTable dt = CityList;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Appending a ListItem appends its ToString, which is its Text, the option
                    // markup.
                    sb.Append(new ListItem("<option value='" + dt.Rows[i]["id"].ToString() + "'>" + dt.Rows[i]["Name"].ToString() + "</option>"));
                }
            }
            litcity.Text = sb.ToString();
        }
    }
}
