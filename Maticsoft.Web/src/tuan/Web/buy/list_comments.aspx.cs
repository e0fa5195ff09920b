using System;
using System.Collections.Specialized;
using System.Data;
using Maticsoft.DBUtility;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using tuanWeb;

namespace tuan.Web.buy
{
    public partial class list_comments : tuanWeb.FBasePage
    {
        #region 全局变量
        private string where = "1=1 ";

        public string strTeamTitle = "";
        public string strTeamID = "";
        public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
        public Maticsoft.Model.Team m_team = null;

        protected Maticsoft.BLL.System systembll = new Maticsoft.BLL.System();
        protected Maticsoft.Model.System systemmodel = new Maticsoft.Model.System();

        public NameValueCollection _system = new NameValueCollection();
        #endregion

        #region 加载事件
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            setBuyTitle();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            if (Request["id"] != null && Request["id"] != "")
            {
                // When id is missing or no team matches, m_team stays null and the title stays
                // empty.
                strTeamID = Request["id"].ToString();
                m_team = bll.GetModel(int.Parse(strTeamID));
                if (m_team != null)
                {
                    strTeamTitle = m_team.Title;
                }
            }
            // This runs on postbacks too, so a page change builds the list once with the old index
            // here and again with the new index in AspNetPager1_PageChanged.
            setBuyTitle();
        }
        #endregion


        /// <summary>
        /// Formats the absolute gap as days, hours and minutes, skipping zero parts. For example, 1
        /// day 0 hours 5 minutes gives "1天5分钟". Under a minute it returns null, which the caller's
        /// Append turns into nothing.
        /// </summary>
        public string returnTime(DateTime DateTime1, DateTime DateTime2)
        {
            string Reslut = null;
            TimeSpan T1 = new TimeSpan(DateTime1.Ticks);
            TimeSpan T2 = new TimeSpan(DateTime2.Ticks);
            // Duration makes the result independent of which argument is the later time.
            TimeSpan T = T1.Subtract(T2).Duration();

            if (T.Days > 0)
                Reslut = Reslut + T.Days.ToString() + "天";
            if (T.Hours > 0)
                Reslut = Reslut + T.Hours.ToString() + "小时";
            if (T.Minutes > 0)
                Reslut = Reslut + T.Minutes.ToString() + "分钟";
            return Reslut;
        }

        #region 自定义方法
        /// <summary>
        /// 获得评论列表
        /// </summary>
        public void setBuyTitle()
        {
            systemmodel = systembll.GetModel(1);
            _system = sysmodel.GetSystem();
            // When navUserreview is set and UserreviewYN is "1", only reviews with state 1 are
            // listed. Otherwise everything except state 2 is listed.
            if (_system["navUserreview"] != null && _system["UserreviewYN"].ToString() == "1")
            {
                where = " t1.state=1 and t1.state!=2 ";
            }
            else
            {
                where = "t1.state!=2";
            }
            //查询的字段
            string fieldShow = "team.Id,username,Title,Image,comment,t1.create_time";

            string tableName = "(select userreview.Id,userreview.state, user_id,team_id,username,userreview.create_time,comment  from userreview left join [User] on  userreview.user_id=[User].Id)t1 left join team on t1.team_id=team.Id";

            // The page size here comes from the pager control, not from a fixed number.
            Pagers listPage = DbHelperSQL.SelectByPager(fieldShow, where, "t1.Id desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, tableName, "", "");
            AspNetPager1.RecordCount = listPage.TotalRecords;
            // systemmodel (record 1) supplies the site abbreviation used in every line, so nothing
            // is rendered when it is missing.
            if (listPage != null && listPage.MyData.Rows.Count > 0 && systemmodel != null)
            {
                StringBuilder sb = new StringBuilder();
                // One shared "now" for the whole page gives every relative time the same reference
                // point.
                DateTime DateTime1 = DateTime.Now;
                for (int i = 0; i < listPage.MyData.Rows.Count; i++)
                {
                    DataRow row = listPage.MyData.Rows[i];
                    DateTime DateTime2 = Convert.ToDateTime(row["create_time"].ToString());
                    sb.Append("<div class='comments'>");
                    sb.Append("<div class='deal_pic'>");
                    sb.Append("<a href='../Team.aspx?Id=" + row["Id"].ToString() + "' target='_blank'>");
                    sb.Append("<img src='" + HttpUtility.HtmlAttributeEncode(row["Image"].ToString()) + "' width='110' height='70'  border='0'/>");
                    sb.Append("</a>");
                    sb.Append("</div>");
                    sb.Append(" <div class='comment_content'>");
                    sb.Append("<div class='pltitle'>");
                    sb.Append(" <div class='desc'>" + HttpUtility.HtmlEncode(row["username"].ToString()) + " 评论了TA在" + systemmodel.abbreviation + "买到的&nbsp;<a href='#'>" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</a></div>");
                    sb.Append("<div class='time'>");
                    sb.Append(returnTime(DateTime1, DateTime2));
                    sb.Append("</div>");
                    sb.Append("<div class='clear'></div>");
                    sb.Append("</div>");
                    sb.Append("<p class='pingjia'>" + HttpUtility.HtmlEncode(row["comment"].ToString()) + "</p>");
                    sb.Append("</div>");
                    sb.Append("</div>");

                }
                sb.Append("</div>");
                Literal1.Text = sb.ToString();
            }
        }
        #endregion
    }
}
