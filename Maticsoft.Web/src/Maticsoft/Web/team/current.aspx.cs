using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using Maticsoft.DBUtility;
using System.Data.SqlClient;
using tuanWeb;
using System.Text;

namespace Maticsoft.Web.team
{
    /// <summary>
    /// Lists teams running at the moment, 8 per page by Sort_order descending. The list can be
    /// narrowed by the current city and by the optional gid and id query values.
    /// </summary>
    public class current : FBasePage
    {
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal ltTeam;
        protected Wuqi.Webdiyer.AspNetPager pager;

        public string strCityName = "";
        private void initPage()
        {
            // getdate() reads the database server's clock, not the web server's. Both ends are
            // inclusive, so a team is listed from its Begin_time through its End_time.
            string filter = " Begin_time <= getdate() and getdate() <= End_time  ";
            Maticsoft.BLL.Team bllTeam = new Maticsoft.BLL.Team();
            if (CurrentCity != null)
            {
                filter += " and City_id="+CurrentCity.Id;
                strCityName = CurrentCity.Name;
            }
            if (Request["gid"] != null && Request["gid"].ToString() != "")
            {
                filter += " and Group_id=" + Helper.GetInt(Request["gid"], 0);
            }
            if (Request["id"] != null && Request["id"].ToString() != "")
            {
                filter += " and id=" + Helper.GetInt(Request["id"], 0);
            }
            // DbHelperSQL.Page fills totalCount with the count of all rows matching the filter,
            // not just this page. pager.RecordCount uses it to work out how many pages to offer.
            int totalCount;
            StringBuilder sb = new StringBuilder();
            DataSet ds;
            ds = DbHelperSQL.Page(8, pager.CurrentPageIndex, "Team", filter, " Sort_order  desc", "*", out totalCount);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = ds.Tables[0].Rows[i];
                        string Currency = "";
                        int Moneysave = 0;
                        if (ASSystem != null)
                        {
                            Currency = ASSystem.Currency;
                            // The setting goes through float.Parse and then int.Parse of that
                            // text, so only a whole-number value gets through. A value of 1 turns
                            // on the saving line further down.
                            Moneysave = int.Parse(float.Parse(ASSystem.Moneysave.ToString()).ToString());
                        }


                        sb.Append("<li class=\" first\">");
                        sb.Append("<p class=\"time\">" + DateTime.Parse(row["Begin_time"].ToString()).ToString("yyyy-MM-dd").ToString() + "</p>");
                        sb.Append("<h4><a href=\"/team.aspx?id=" + row["id"].ToString() + "\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\">" + row["Title"].ToString() + "</a></h4>");
                        sb.Append("<div class=\"pic\">");
                        sb.Append("<div class=\"\"></div>");
                        sb.Append("<a href=\"/team.aspx?id=" + row["id"].ToString() + "\" title=\"" + row["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + row["Title"].ToString() + "\" src=\"" + row["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");

                        sb.Append("</div>");
                        sb.Append("<div class=\"info\">");
                        sb.Append("<p class=\"total\"><strong class=\"count\">" + row["Now_number"] + "</strong>人" + Lang.Get("Buy") + "</p>");//已购买
                        // The discount is shown in tenths. A team price of 80 against a market
                        // price of 100 gives 80*10/100 = 8. The division is done in float, so a
                        // market price of 0 prints Infinity or NaN instead of throwing.
                        string[] a = new string[]{
                        "<p class=\"price\">"+Lang.Get("Price")+"：<strong class=\"old\"><span class=\"money\">"+Currency+"</span>"+row["Market_price"].ToString()+"</strong><br />"+Lang.Get("Discount")+"：<strong class=\"discount\">"+Convert.ToString(float.Parse(row["Team_price"].ToString())*10/float.Parse(row["Market_price"].ToString()))+Lang.Get("rebate")+"</strong><br />" + Lang.Get("Now_price")+"：<strong><span class=\"money\">"+Currency+"</span>"+row["Team_price"].ToString()+"</strong><br />" + Lang.Get("Saving")
                        +"：<strong><span class=\"money\">"+Currency+"</span>"+(float.Parse(row["Market_price"].ToString())-float.Parse(row["Team_price"].ToString())).ToString()+"</strong><br /></p>"};
                        sb.Append(a[0]);
                        sb.Append("</div>");
                        // The figure is the saving per item times the number bought. For example,
                        // (100 - 80) * 15 = 300.
                        if (Moneysave == 1)
                        {
                            sb.Append("<div id=\"info_a\">"+Lang.Get("Forusers_saving")+"<strong class=\"count\">" + ((float.Parse(row["Market_price"].ToString()) - float.Parse(row["Team_price"].ToString())) * float.Parse(row["Now_number"].ToString())) + "</strong></div>");
                        }
                        sb.Append("</li>");
                    }
                }
            }
            ltTeam.Text = sb.ToString();
            // This must be set after the query, because totalCount only holds a value once
            // DbHelperSQL.Page has returned.
            pager.RecordCount = totalCount;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On a postback the list is rebuilt only by pager_PageChanged, once the pager has
            // moved to the new page index.
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }
    }
}
