using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Utils;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using tuanWeb;

namespace Maticsoft.Web.team
{
    /// <summary>
    /// Lists teams whose Team_type is 'goods', 8 per page, newest End_time first. The gid and id
    /// query values are optional filters. Each item gets a status badge based on today's date.
    /// </summary>
    public class goods : FBasePage
    {
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected Literal ltTeam;
        protected Wuqi.Webdiyer.AspNetPager pager;

        public string strNav = "";
        /// <summary>
        /// Formatting as a date string and parsing it back drops the time of day. beginTime is
        /// therefore today's midnight and endTime is 23:59:59 today. Both come from the web server
        /// clock, once per request, when the page object is built.
        /// </summary>
        DateTime beginTime = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
        DateTime endTime = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59");
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initNav();
                initPage();
            }


        }

        private void initNav()
        {
            StringBuilder strTemp = new StringBuilder();
            string strgroup = "";

            // The gid text is kept as it arrived so it can be matched against the category ids
            // below. With no gid, the "all" item is the one marked current.
            if ((Request["gid"] == null) || (Request["gid"].ToString() == ""))
            {
                strgroup = "";
                strTemp.Append("<li class=\"current\"><a href=\"/team/goods.aspx\">所有</a><span></span></li>");
            }
            else
            {
                strgroup = Request["gid"].ToString();
                strTemp.Append("<li ><a href=\"/team/goods.aspx\">所有</a><span></span></li>");

            }
            Category cbll = new Category();
            // Categories are listed only when Categoods is 1. Otherwise the nav holds just the
            // "all" item.
            if (ASSystem != null && ASSystem.Categoods == 1)
            {
                DataSet ds = cbll.GetList(" Zone='group' and Display='Y' order by Sort_order desc");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];
                        strTemp.Append("<li ");
                        // This is an exact text match. A gid of "05" does not mark category 5 as
                        // current.
                        if (strgroup == dr["id"].ToString())
                        {
                            strTemp.Append("class=\"current\" ");
                        }
                        strTemp.Append(" ><a href=\"/team/goods.aspx?gid=" + dr["id"].ToString() + "\">" + dr["Name"].ToString() + "</a><span></span></li>");
                    }
                }
            }

            strNav = strTemp.ToString();
        }




        private void initPage()
        {
            int totalCount = 0;
            string strgroup = "";
            if ((Request["gid"] == null) || (Request["gid"].ToString() == ""))
            {
                strgroup = "";
            }
            else
            {
                strgroup = Request["gid"].ToString();
            }
            string strWhere = "  Team_type='goods'";

            if (strgroup != "")
            {
                // The gid passes through Helper.GetInt with a default of 0 before it reaches the
                // filter.
                strWhere += " and Group_id=" + Helper.GetInt(strgroup, 0);
            }
            Team bll = new Team();
            if ((Request["id"] != null) && (Request["id"].ToString() != ""))
            {
                strWhere += " and id=" + Helper.GetInt(Request["id"].ToString(), 0);

            }

            StringBuilder strTemp = new StringBuilder();


            DataSet ds = DbHelperSQL.Page(8, pager.CurrentPageIndex, "Team", strWhere, " End_time desc", "*", out totalCount);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var dr = ds.Tables[0].Rows[i];

                    strTemp.Append("<li class=\" first\">");
                    strTemp.Append("<p class=\"time\">" + System.DateTime.Parse(dr["Begin_time"].ToString()).ToString("yyyy-MM-dd").ToString() + "</p>");
                    strTemp.Append("<h4><a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\">" + dr["Title"].ToString() + "</a></h4>");
                    strTemp.Append("<div class=\"pic\">");
                    // A Begin_time later than today's midnight counts as waiting. So does a team
                    // that begins at any time later today.
                    if (Convert.ToDateTime(dr["Begin_time"].ToString()) > beginTime && Convert.ToDateTime(dr["End_time"].ToString()) >= beginTime)
                    {
                        strTemp.Append("<div class='goods_wait'></div>");

                    }
                    else if (Convert.ToDateTime(dr["Begin_time"].ToString()) <= beginTime && Convert.ToDateTime(dr["End_time"].ToString()) >= beginTime)
                    {
                        // A Max_number of 0 means no cap. With a cap, reaching it swaps the
                        // running badge for isopen.
                        if ((Convert.ToInt32(dr["Max_number"].ToString()) != 0) && (Convert.ToInt32(dr["Now_number"].ToString()) >= Convert.ToInt32(dr["Max_number"].ToString())))
                        {
                            strTemp.Append("<div class='isopen'></div>");

                        }
                        else
                        {
                            strTemp.Append("<div class='goods_on'></div>");
                        }
                    }
                    else if (Convert.ToDateTime(dr["End_time"].ToString()) < endTime)
                    {
                        strTemp.Append("<div class='goods_off'></div>");
                    }
                    strTemp.Append("<a class=\"isopenlink\" href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"></a>");
                    strTemp.Append("<a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + dr["Title"].ToString() + "\" src=\"" + dr["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");
                    strTemp.Append("</div>");
                    strTemp.Append("<div class=\"info\">");
                    strTemp.Append("<p class=\"total\"><strong class=\"count\">" + dr["Now_number"] + "</strong>人购买</p>");
                    // Prices are shown with one decimal, so 99 prints as "99.0". The saving is
                    // worked out in float and parsed back to double. For example, 100 - 80.5 shows
                    // as "19.5".
                    string discount = WebSiteHelper.GetDiscount(Helper.GetDecimal(dr["Market_price"], 0), Helper.GetDecimal(dr["Team_price"], 0));
                    strTemp.Append("<p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">¥</span>" + double.Parse(dr["Market_price"].ToString()).ToString("F1") + "</strong><br />折扣：<strong class=\"discount\">" + discount
                            + "</strong><br />现价：<strong><span class=\"money\">¥</span>" + double.Parse(dr["Team_price"].ToString()).ToString("F1") + "</strong><br />节省：<strong><span class=\"money\">¥</span>"
                        + double.Parse((float.Parse(dr["Market_price"].ToString()) - float.Parse(dr["Team_price"].ToString())).ToString().ToString()).ToString("F1")
                        + "</strong><br /></p>");
                    strTemp.Append("</div>");
                    strTemp.Append("</li>");



                }
            }

            ltTeam.Text = strTemp.ToString();

            pager.RecordCount = totalCount;
        }

        /// <summary>
        /// strNav is a plain field that does not survive a postback, so the nav has to be built
        /// again before the page renders.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initNav();
            initPage();
        }
    }
}
