using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Maticsoft.BLL;
namespace Maticsoft.Web.help
{
    public class link : tuanWeb.FBasePage 
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal ltImg;
        protected Literal ltTitle;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initTitle();
                initImg();
            }
        }
        /// <summary>
        /// Lists logo links from rows with a non-empty Logo, highest Sort_order first.
        /// </summary>
        private void initImg()
        {
            Friendlink bll = new Friendlink();
            StringBuilder sb = new StringBuilder();
            // The where string also carries the ORDER BY, so it must stay last in the query.
            string strWhere = "  Logo !='' order by Sort_order desc ";
            DataSet ds = bll.GetList(strWhere);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string Title = ds.Tables[0].Rows[i]["Title"].ToString();
                    string url = ds.Tables[0].Rows[i]["url"].ToString();
                    string Logo = ds.Tables[0].Rows[i]["Logo"].ToString();
                    // Skips rows whose Logo reads as empty, which includes NULL values read
                    // through ToString.
                    if (Logo != "")
                        sb.Append(" <li><a href=\"" + url + "\" title=\"" + Title + "\" target=\"_blank\"><img src=\"" + Logo + "\" alt=\"" + Title + "\" /></a></li>");
                }
            }
            // With no rows, the literal is set to an empty string.
            ltImg.Text = sb.ToString();
        }
        /// <summary>
        /// Lists text links from rows with a non-empty Title, in the same Sort_order as the logos.
        /// </summary>
        private void initTitle()
        {
            Friendlink bll = new Friendlink();
            StringBuilder sb = new StringBuilder();
            // The ORDER BY rides inside the where string, as in initImg.
            string strWhere = " title !='' order by Sort_order desc ";
            DataSet ds = bll.GetList(strWhere);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string Title = ds.Tables[0].Rows[i]["Title"].ToString();
                    string url = ds.Tables[0].Rows[i]["url"].ToString();
                    if (Title != "")
                        sb.Append("<li><a href='" + url + "' target=\"_blank\">" + Title + "</a></li>");
                }
            }
            ltTitle.Text = sb.ToString();
        }
    }
}
