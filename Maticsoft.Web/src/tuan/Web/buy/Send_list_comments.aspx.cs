using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Wuqi.Webdiyer;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web;
using Maticsoft.DBUtility;

namespace tuan.Web.buy
{
    /// <summary>
    /// 页面类：Send_list_comments
    /// </summary>
    public class Send_list_comments : tuanWeb.FBasePage
    {
        protected AspNetPager AspNetPager1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected tuan.Web.UserControls.comment_right comment_right1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected Literal Literal1;
        protected tuan.Web.UserControls.MyWebside MyWebside1;

        public NameValueCollection _system = new NameValueCollection();
        public Maticsoft.Model.Team m_team = null;
        public string strTeamID = "";
        public string strTeamTitle = "";
        public SystemConfig sysmodel = new SystemConfig();
        protected Maticsoft.BLL.System systembll = new Maticsoft.BLL.System();
        protected Maticsoft.Model.System systemmodel = new Maticsoft.Model.System();

        /// <summary>
        /// Returns the absolute gap between the two times as days, hours and minutes, skipping zero
        /// parts and dropping seconds. For example, 1 day 0 hours 5 minutes gives "1天5分钟". A gap
        /// under one minute returns null.
        /// </summary>
        public string returnTime(DateTime DateTime1, DateTime DateTime2)
        {
            string returnStr = null;
            TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            if (ts.Days > 0)
            {
                returnStr += ts.Days.ToString() + "天";
            }
            if (ts.Hours > 0)
            {
                returnStr += ts.Hours.ToString() + "小时";
            }
            if (ts.Minutes > 0)
            {
                returnStr += ts.Minutes.ToString() + "分钟";
            }
            return returnStr;

        }

        /// <summary>
        /// 设置购买记录的主题
        /// </summary>
        public void setBuyTitle()
        {
            // Record 1 supplies the site abbreviation used in each row and in the empty-list
            // message.
            systemmodel = systembll.GetModel(1);
            _system = sysmodel.GetSystem();
            // The list is built only when navUserreview is "1". Otherwise Literal1 is left as it
            // was.
            if (_system["navUserreview"] != null && _system["navUserreview"].ToString()=="1")
            {
                string strFields = "t1.state,team.Id,username,Title,Image,comment,t1.create_time";
                // t1 joins reviews to users so the filter can match on username. The team join
                // adds Title and Image. The selected Id is team.Id, so every link opens the team
                // page rather than the review.
                string strTable = "(select userreview.Id,userreview.state , user_id,team_id,username,userreview.create_time,comment  from userreview left join [User] on  userreview.user_id=[User].Id)t1 left join team on t1.team_id=team.Id";
                Pagers tb1 = Maticsoft.DBUtility.DbHelperSQL.SelectByPager(strFields, where, "t1.Id desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, strTable, "", "");
                StringBuilder sb = new StringBuilder();
                if (tb1 != null)
                {
                    if (tb1.MyData.Rows.Count > 0)
                    {
                        // If record 1 is missing, rows exist but no markup is written.
                        if (systemmodel != null)
                        {
                            // One shared time makes all row ages on the page relative to the same
                            // moment.
                            DateTime currentTime = DateTime.Now;
                            for (int i = 0; i < tb1.MyData.Rows.Count; i++)
                            {
                                DataRow dr = tb1.MyData.Rows[i];
                                DateTime create_time = Convert.ToDateTime(dr["create_time"].ToString());
                                sb.Append("<div class='comments'>");
                                sb.Append("<div class='deal_pic'>");
                                sb.Append("<a href='../Team.aspx?Id=" + dr["Id"].ToString() + "' target='_blank'>");
                                sb.Append("<img src='" + HttpUtility.HtmlAttributeEncode(dr["Image"].ToString()) + "' width='110' height='70'  border='0'/>");
                                sb.Append("</a>");
                                sb.Append("</div>");
                                sb.Append(" <div class='comment_content'>");
                                sb.Append("<div class='pltitle'>");
                                sb.Append(" <div class='desc'>" + HttpUtility.HtmlEncode(dr["username"].ToString()) + " 评论了TA在" + systemmodel.abbreviation + "买到的&nbsp;<a href='../Team.aspx?Id=" + HttpUtility.HtmlAttributeEncode(dr["Id"].ToString()) + "' target='_blank'>" + HttpUtility.HtmlEncode(dr["Title"].ToString()) + "</a></div>");
                                sb.Append("<div class='time'>");
                                // The review state is shown only when UserreviewYN is "1".
                                // Otherwise every review reads as processed.
                                if (_system["UserreviewYN"] != null && _system["UserreviewYN"].ToString() == "1")
                                {
                                    // State 1 is processed. State 2 rows are excluded by the
                                    // filter, so any other state shows as unprocessed.
                                    if (Convert.ToInt32(dr["state"].ToString()) == 1)
                                    {
                                        sb.Append("已处理&nbsp;");
                                    }
                                    else
                                    {
                                        sb.Append("未处理&nbsp;");
                                    }
                                }
                                else
                                {
                                    sb.Append("已处理&nbsp;");
                                }
                                sb.Append(returnTime(currentTime, create_time));
                                sb.Append("</div>");
                                sb.Append("<div class='clear'></div>");
                                sb.Append("</div>");
                                sb.Append("<p class='pingjia'>" + HttpUtility.HtmlEncode(dr["comment"].ToString()) + "</p>");
                                sb.Append("</div>");
                                sb.Append("</div>");
                            }
                        }

                    }
                    else
                    {
                        // An empty page and a null pager result show the same message.
                        sb.Append("<div class='comments'>");
                        sb.Append("暂无评论。您可以在" + systemmodel.abbreviation + "下方的'我的订单'里面给已经发货的订单评价哦");
                        sb.Append("</div>");
                    }
                }
                else
                {
                    sb.Append("<div class='comments'>");
                    sb.Append("暂无评论。您可以在" + systemmodel.abbreviation + "下方的'我的订单'里面给已经发货的订单评价哦");
                    sb.Append("</div>");
                }
                this.Literal1.Text = sb.ToString();
            }
        }
        /// <summary>
        /// This filter hides state 2 reviews. OnLoad appends the signed-in username to it on each
        /// request.
        /// </summary>
        private string where = "1=1 and t1.state!=2 ";
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad runs.
            this.MyWebside1.Select = "buy";
            base.OnLoad(e);
            if (!Page.User.Identity.IsAuthenticated)
            {
                // Redirect ends the response by default, so anonymous visitors never reach
                // setBuyTitle.
                Response.Redirect("../account/Login.aspx");
            }
            else
            {
                where = where + " and username='" + Page.User.Identity.Name.ToString().Replace("'", "''") + "'";
            }
            setBuyTitle();
        }

        /// <summary>
        /// OnLoad has already built the old page. This rebuild replaces Literal1 using the new
        /// CurrentPageIndex.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            setBuyTitle();
        }
    }
}
