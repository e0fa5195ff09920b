using System;
using System.Data;
using Maticsoft.DBUtility;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;

namespace tuan.Web.buy
{
    public partial class Open_list_comments : tuanWeb.FBasePage
    {
        #region 全局变量
        Maticsoft.BLL.UserInfo userinfobll = new Maticsoft.BLL.UserInfo();
        Maticsoft.Model.UserInfo userinfomodel = new Maticsoft.Model.UserInfo();

        Maticsoft.BLL.Userreview userreviewbll = new Maticsoft.BLL.Userreview();
        Maticsoft.Model.Userreview userreviewmodel = new Maticsoft.Model.Userreview();
        #endregion
        public int result = 0;

        #region 加载事件
        /// <summary>
        /// A page change rebuilds the header and the rows for the new pager index, but only for
        /// signed-in users.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            if (this.Page.User.Identity.IsAuthenticated)
            {
                getTitle();
                getContent(Convert.ToInt32(Request.QueryString["Id"].ToString()));
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            MyWebside1.Select = "open";
            base.OnLoad(e);
            if (this.Page.User.Identity.IsAuthenticated)
            {
                getTitle();
                // Rows are built only when an order Id is given. The header is built for every
                // signed-in user.
                if (Request.QueryString["Id"] != null && Request.QueryString["Id"].ToString() != "")
                {
                    getContent(Convert.ToInt32(Request.QueryString["Id"].ToString()));
                }
            }

        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// 评论项目列表
        /// </summary>
        /// <param name="id"></param>
        private void getContent(int id)
        {
            //根据用户名得到用户id
            int userid = 0;
            userid = userinfobll.Getuserid(this.Page.User.Identity.Name);
            //连表sql
            string str = "(select Team_id from (select isnull(teamid,team_id) as Team_id  from orderdetail right join [order] on [order].Id=orderdetail.order_id where ([order].Id=" + id + " or orderdetail.Order_id=" + id + ") and [order].User_id=" + userid + ")t)t1 left join team on t1.team_id=team.Id";

            //查询的字段
            string fieldShow = "Id,title";
            // The page size is fixed at 30, independent of the pager's own PageSize.
            Pagers listPage = DbHelperSQL.SelectByPager(fieldShow, "", "Id desc", AspNetPager1.CurrentPageIndex, 30, str, "", "");


            // RecordCount is set before the row check, so the pager also reflects a result of
            // zero.
            AspNetPager1.RecordCount = listPage.TotalRecords;
            if (listPage != null && listPage.MyData.Rows.Count > 0)
            {

                DataTable user = new DataTable();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < listPage.MyData.Rows.Count; i++)
                {
                    
                    DataRow row = listPage.MyData.Rows[i];


                    
                    // One query per listed team checks whether this user has already reviewed it.
                    user = DbHelperSQL.SelectByFilter("*", "team_id=" + row["Id"] + " and user_id=" + userid, "", "userreview");
                    // Even rows are plain and odd rows get the 'alt' class, so the rows alternate.
                    if (i % 2 == 0)
                    {
                        sb.Append("<tr>");
                    }
                    else
                    {
                        sb.Append("<tr class='alt'>");
                    }
                    sb.Append("<td>" + row["Id"] + "</td>");
                    sb.Append("<td><a href='../Team.aspx?Id=" + row["Id"] + "'>" + row["title"] + "</a></td>");
                    // A reviewed team shows the first review's time and no link. Otherwise a link
                    // opens the comment form for this team and user.
                    if (user != null && user.Rows.Count > 0)
                    {

                        sb.Append("<td>" + user.Rows[0]["create_time"] + "</td>");
                        sb.Append("<td>已评论</td>");
                        sb.Append("<td>----</td>");
                    }
                    else
                    {
                        sb.Append("<td> ---- </td>");
                        sb.Append("<td>未评论</td>");
                        sb.Append("<td><a class='ajaxlink' href='../ajax/list_comments.aspx?Id=" + row["Id"] + "&uid=" + userid + "'>评论</a></td>");
                    }
                    sb.Append("</tr>");
                }
                // When there are no rows, Literal2 keeps whatever it held before.
                Literal2.Text = sb.ToString();
            }
        }

        /// <summary>
        /// 生成标题
        /// </summary>
        /// <returns></returns>
        private void getTitle()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr>");
            sb.Append("<th width='30'>ID</th>");
            sb.Append("<th width='380'>项目名称</th>");
            sb.Append("<th width='150'>发表时间</th>");
            sb.Append("<th width='60'>状态</th>");
            sb.Append("<th width='40'>评论</th>");
            sb.Append("</tr>");
            Literal1.Text = sb.ToString();

        }
        #endregion
    }
}
