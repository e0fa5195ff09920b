using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web.PageIndex;
using Wuqi.Webdiyer;
using Maticsoft.DBUtility;
using tuanWeb;

namespace tuan.Web.WebPage
{
    /// <summary>
    /// Lists users who have invited others, with their invite counts, most invites first; a posted
    /// memail narrows it to emails starting with that text.
    /// </summary>
    public class Index_YaoqingFanli_Tongji : HelpBBasePage
    {
        #region 控件
        protected AspNetPager AspNetPager1;
        protected UserControls_FooterControl FooterControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.Index Index1;
        protected Literal Literal1;
        protected Literal Literal2;
        protected Literal Literal3;
        #endregion

        #region 变量定义
        private int pageSize = Convert.ToInt32(PageIndex.pageIndex);
        public string type = "Y";
        /// <summary>
        /// Starts as an always-true condition so each filter can be appended as " and ...".
        /// </summary>
        private string where = " 1=1 ";
        public int pagenum = 0;
        #endregion

        #region 属性
        /// <summary>
        /// 保存分页数值
        /// </summary>
        public int pages { get { return (this.ViewState["pages"] != null) ? Convert.ToInt32(this.ViewState["pages"].ToString()) : 1; } set { this.ViewState["pages"] = value; } }
        /// <summary>
        /// Kept in ViewState, but getTongji overwrites it from where on every call.
        /// </summary>
        public string sqlWhere { get { return (this.ViewState["sqlWhere"] != null) ? this.ViewState["sqlWhere"].ToString() : ""; } set { this.ViewState["sqlWhere"] = value; } }
        #endregion

        #region  事件：页面加载时
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Quotes in memail are doubled to keep it inside the SQL string literal; the trailing
            // % makes it a prefix match.
            if (Request.HttpMethod == "POST" && Request.Form["memail"] != null && Request.Form["memail"].ToString() != "")
            {
                where = where + " and email like '" + Request.Form["memail"].ToString().Replace("'", "''") + "%' ";
            }
            getTitle();
            getTongji();
        }
        #endregion

        #region  方法1：获取邀请反馈 Title
        /// <summary>
        /// 获取邀请反馈 Title
        /// </summary>
        private void getTitle()
        {
            #region StringBuilder
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<tr >");
            sb.Append(@"<th width='400' style='height: 42px'>邀请用户</th>");
            sb.Append(@"<th width='400' style='height: 42px'>手机号</th>");
            sb.Append(@"<th width='400' style='height: 42px'>Email</th>");
            sb.Append(@"<th width='400' style='height: 42px'>城市</th>");
            sb.Append(@"<th width='400' style='height: 42px'>来源地址</th>");
            sb.Append(@"<th width='300' style='height: 42px'>邀请次数</th>");
            sb.Append(@"<th width='300' style='height: 42px'>操作</th>");
            sb.Append(@"</tr>");
            Literal1.Text = sb.ToString();
            #endregion
        }
        #endregion

        #region 方法2:获取邀请统计
        /// <summary>
        /// 获取邀请统计
        /// </summary>
        private void getTongji()
        {
            sqlWhere = where;
            System.Text.StringBuilder sbdatalist = new StringBuilder();
            // The inner query counts Invite rows per User_id, so only users with at least one
            // invite appear; the left join keeps users whose City_id has no category, leaving Name
            // empty.
            string tables = "(select [User].Id,Username,email,Mobile,num,City_id,IP_Address from(select User_id,count(Other_user_id) as num from Invite group by User_id) t inner join [user] on([user].id=t.user_id)  ) t1 left join Category on Category.id=t1.City_id ";
            Maticsoft.DBUtility.Pagers p1 = DbHelperSQL.SelectByPager("t1.Id,email,Mobile,IP_Address,Username,num,Name", this.sqlWhere, " num desc ", AspNetPager1.CurrentPageIndex, this.pageSize, tables, "", "");

            // Lets the pager compute the page count from the total rows.
            AspNetPager1.RecordCount = p1.TotalRecords;
            #region 遍历
            int j = 0;
            if (p1.MyData.Rows.Count > 0)
            {
                for (int i = 0; i < p1.MyData.Rows.Count; i++)
                {
                    DataRow myRow = p1.MyData.Rows[i];
                    // Even indexes get the 'alt' class, so the first row is shaded.
                    if (i % 2 != 0)
                    {
                        sbdatalist.Append(@"<tr>");
                    }
                    else
                    {
                        sbdatalist.Append(@"<tr class='alt'>");
                    }
                    j++;
                    sbdatalist.Append(@"<td><a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + myRow["Id"].ToString() + @"'>" + HttpUtility.HtmlEncode(myRow["Username"].ToString()) + @"</a></td>");
                    if (myRow["Mobile"].ToString() != "")
                    {
                        sbdatalist.Append(@"<td>" + HttpUtility.HtmlEncode(myRow["Mobile"].ToString()) + @"</td>");
                    }
                    else
                    {
                        sbdatalist.Append(@"<td>暂无</td>");
                    }
                    if (myRow["email"].ToString() != "")
                    {
                        sbdatalist.Append(@"<td>" + HttpUtility.HtmlEncode(myRow["email"].ToString()) + @"</td>");
                    }
                    else
                    {
                        sbdatalist.Append(@"<td>暂无</td>");
                    }
                    if (myRow["Name"].ToString() != "")
                    {
                        sbdatalist.Append(@"<td>" + HttpUtility.HtmlEncode(myRow["Name"].ToString()) + @"</td>");
                    }
                    else
                    {
                        sbdatalist.Append(@"<td>暂无</td>");
                    }
                    // DataRow falls back to a case-insensitive column match, so Ip_Address reads
                    // the IP_Address column.
                    if (myRow["Ip_Address"].ToString() != "")
                    {
                        string address = myRow["Ip_Address"].ToString();
                        // Only absolute http or https addresses become links; relative paths and
                        // other schemes are shown as plain text.
                        if (IsWebLink(address))
                        {
                            sbdatalist.Append(@"<td><div overflow='' style='width: 140px; overflow: hidden;'><a href='" + HttpUtility.HtmlAttributeEncode(address) + @"' target='_blank'>" + HttpUtility.HtmlEncode(address) + "</a></div></td>");
                        }
                        else
                        {
                            sbdatalist.Append(@"<td><div overflow='' style='width: 140px; overflow: hidden;'>" + HttpUtility.HtmlEncode(address) + "</div></td>");
                        }
                    }
                    else
                    {
                        sbdatalist.Append(@"<td>自行输入网址</td>");
                    }

                    // num is a COUNT over grouped rows, so it is at least 1 for each listed user;
                    // the 0 branch only covers an empty value.
                    if (myRow["num"].ToString() != "")
                    {
                        sbdatalist.Append(@"<td>" + myRow["num"].ToString() + @"</td>");
                    }
                    else
                    {
                        sbdatalist.Append(@"<td>0</td>");
                    }

                    // The detail view always opens at its first page.
                    sbdatalist.Append(@"<td style=' color:red;'><a class='ajaxlink' href='/ajax/manage.aspx?action=InviteView&id=" + myRow["id"].ToString() + @"&pageIndex=1'>详情</a></td>");
                    sbdatalist.Append(@"</tr>");
                }
            }
            #endregion
            Literal2.Text = sbdatalist.ToString();
        }
        #endregion

        private static bool IsWebLink(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        #region 事件：页数切换的时候触发
        /// <summary>
        /// Runs after OnLoad has already rendered the current page; calling getTongji again
        /// replaces Literal2 with the newly selected page.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            pagenum = 0;
            getTongji();
        }
        #endregion
    }
}
