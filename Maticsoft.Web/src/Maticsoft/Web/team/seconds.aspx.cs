using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.team
{
    public partial class seconds : tuanWeb.FBasePage
    {
        public string strNav = "";
        /// <summary>
        /// Unlike the goods page, this is the exact moment of the request, not midnight, so the
        /// badges follow the clock time.
        /// </summary>
        DateTime beginTime = DateTime.Now;

        #region 事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                initNav();
                initPage();
            }
        }
        #endregion

        #region 初始化

        private void initNav()
        {
            StringBuilder strnavSb = new StringBuilder();
            string gid = "";
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                gid = "";
                strnavSb.Append("<li class=\"current\"><a href=\"/team/seconds.aspx\">所有</a><span></span></li>");
            }
            else
            {
                gid = Request["gid"].ToString();
                strnavSb.Append("<li ><a href=\"/team/seconds.aspx\">所有</a><span></span></li>");
            }

            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
            // Categories are listed only when Cateseconds is 1. Otherwise the nav holds just the
            // "all" item.
            if (ASSystem != null && ASSystem.Cateseconds == 1)
            {
                DataSet ds = bll.GetList(" Zone='group' and Display='Y' order by Sort_order desc");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].Rows[i];
                        strnavSb.Append("<li ");
                        // This is an exact text match against the raw gid, so "05" does not mark
                        // category 5 as current.
                        if (gid == dr["id"].ToString())
                        {
                            strnavSb.Append("class=\"current\" ");

                        }
                        strnavSb.Append(" ><a href=\"/team/seconds.aspx?gid=" + dr["id"].ToString() + "\">" + dr["Name"].ToString() + "</a><span></span></li>");
                    }
                }
            }
            strNav = strnavSb.ToString();

        }
        private void initPage()
        {

            int totalCount;
            string gid = "";
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                gid = "";
            }
            else
            {
                gid = Request["gid"].ToString();
            }
            string sqlwhere = " Team_type='seconds'";

            if (gid != "")
            {
                int groupId;
                // A gid or id that is not an integer is dropped without notice. The list then
                // shows every seconds team instead of none.
                if (int.TryParse(gid, out groupId))
                {
                    sqlwhere = sqlwhere + " and Group_id=" + groupId;
                }
            }
            if (Request["id"] != null && Request["id"].ToString() != "")
            {
                int teamId;
                if (int.TryParse(Request["id"].ToString(), out teamId))
                {
                    sqlwhere = sqlwhere + " and id=" + teamId;
                }

            }

            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            StringBuilder strHtml = new StringBuilder();

            DataSet ds = DbHelperSQL.Page(8, pager.CurrentPageIndex, "Team", sqlwhere, " End_time desc", "*", out totalCount);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = ds.Tables[0].Rows[i];
                    strHtml.Append("<li class=\" first\">");
                    strHtml.Append("<p class=\"time\">" + DateTime.Parse(dr["Begin_time"].ToString()).ToString("yyyy-MM-dd").ToString() + "</p>");
                    strHtml.Append("<h4><a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\">" + dr["Title"].ToString() + "</a></h4>");
                    strHtml.Append("<div class=\"pic\">");
                    // Not started means the sale begins after the request time.
                    if (Convert.ToDateTime(dr["Begin_time"].ToString()) > beginTime && Convert.ToDateTime(dr["End_time"].ToString()) > beginTime)//秒杀还没开始
                    {
                        strHtml.Append("<div class='seconds_wait'></div>");
                    }
                    else if (Convert.ToDateTime(dr["Begin_time"].ToString()) <= beginTime && Convert.ToDateTime(dr["End_time"].ToString()) > beginTime)//正在秒杀中
                    {
                        // A reached cap shows isopen, and an uncapped sale shows seconds_on. A
                        // capped sale still below its cap gets no badge from this branch.
                        if (Convert.ToInt32(dr["Max_number"].ToString()) != 0 && Convert.ToInt32(dr["Now_number"].ToString()) >= Convert.ToInt32(dr["Max_number"].ToString()))//秒完了
                        {
                            strHtml.Append("<div class='isopen'></div>");
                        }
                        else if (Convert.ToInt32(dr["Max_number"].ToString()) == 0)//正在秒杀
                        {
                            strHtml.Append("<div class='seconds_on'></div>");
                        }
                    }
                    else if (Convert.ToDateTime(dr["End_time"].ToString()) < beginTime)//秒杀时间已过
                    {
                        strHtml.Append("<div class='seconds_off'></div>");
                    }

                    strHtml.Append("<a class=\"isopenlink\" href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"></a>");
                    strHtml.Append("<a href=\"/team.aspx?id=" + dr["id"].ToString() + "\" title=\"" + dr["Title"].ToString() + "\" target=\"_blank\"><img alt=\"" + dr["Title"].ToString() + "\" src=\"" + dr["Image"].ToString() + "\" width=\"200\" height=\"121\"></a>");
                    strHtml.Append("</div>");
                    strHtml.Append("<div class=\"info\">");
                    strHtml.Append("<p class=\"total\"><strong class=\"count\">" + dr["Now_number"] + "</strong>人购买</p>");

                    // The display rules match the goods page: one decimal for prices, and the
                    // saving is Market_price minus Team_price.
                    string discount = WebSiteHelper.GetDiscount(Helper.GetDecimal(dr["Market_price"], 0), Helper.GetDecimal(dr["Team_price"], 0));
                    strHtml.Append("<p class=\"price\">原价：<strong class=\"old\"><span class=\"money\">¥</span>" + double.Parse(dr["Market_price"].ToString()).ToString("F1") + "</strong><br />折扣：<strong class=\"discount\">" + discount + "</strong><br />现价：<strong><span class=\"money\">¥</span>" + double.Parse(dr["Team_price"].ToString()).ToString("F1") + "</strong><br />节省：<strong><span class=\"money\">¥</span>" + double.Parse((float.Parse(dr["Market_price"].ToString()) - float.Parse(dr["Team_price"].ToString())).ToString()).ToString("F1") + "</strong><br /></p>");

                    strHtml.Append("</div>");
                    strHtml.Append("</li>");

                }

            }
            ltTeam.Text = strHtml.ToString();
            pager.RecordCount = totalCount;
        }
        #endregion

        #region 事件
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // strNav is not kept across a postback, so paging must rebuild the nav along with the
            // list.
            initNav();
            initPage();
        }
        #endregion
    }
}
