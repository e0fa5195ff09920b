using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using Maticsoft.Model;
using tuanWeb;
using System.Text;
using Utils;


namespace tuan.Web.WebPage
{
    public partial class Tongji : tuanWeb.SystemBBasePage
    {
        /// <summary>
        /// 订单日查询ASPX
        /// </summary>
        private Maticsoft.Model.Order order = new Maticsoft.Model.Order();
        private Maticsoft.BLL.Order orderlist = new Maticsoft.BLL.Order();
        private Maticsoft.BLL.Team teamlist = new Maticsoft.BLL.Team();
        private Maticsoft.Model.Team team = new Maticsoft.Model.Team();
        private Maticsoft.BLL.UserInfo userlist = new Maticsoft.BLL.UserInfo();
        private Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        public int pagenum = 0;
        /// <summary>
        /// Used as the page size for the query, the pager and the skip count when paging.
        /// </summary>
        private int index = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
        /// <summary>
        /// Base filter lists only paid orders; every later filter is appended with " and ", so this
        /// must stay a complete condition.
        /// </summary>
        private string sql = " 1=1 and state='pay'"; //查询语句
        /// <summary>
        /// 团购订单详细
        /// </summary>
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();

        /// <summary>
        /// 获取session值
        /// </summary>
        private void getState()
        {
            if (Session["value"] == null)
            {
                sql = sql == null ? "" : sql;
            }
            else
            {
                sql = Session["value"].ToString();
                if (Session["zuo"] != null && Session["today"] != null && Session["zuo"].ToString() != "" && Session["today"].ToString() != "")
                {
                    zuo = Session["zuo"].ToString();
                    today = Session["today"].ToString();
                }
            }
        }
        /// <summary>
        /// 设置session值
        /// </summary>
        private void setState()
        {
            if (Request.Form["today"] != null && Request.Form["today"].ToString() != "")
            {
                // The today filter runs from today's date to tomorrow's, both at midnight as
                // yyyy-MM-dd.
                sql = sql + " and Pay_time between '" + today + "' and '" + Tommorew + "'  ";
                Session.Add("value", sql);
                Session.Add("zuo", zuo);
            }
            if (Request.Form["beforeDay"] != null && Request.Form["beforeDay"].ToString() != "")
            {
                // The yesterday filter runs from yesterday's date to today's.
                sql = sql + " and Pay_time between '" + zuo + "' and '" + today + "'  ";
                Session.Add("value", sql);
                Session.Add("today", today);
            }
            if (Request.Form["search"] != null && Request.Form["before"] != null && Request.Form["last"] != null && Request.Form["before"].ToString() != "" && Request.Form["last"].ToString() != "")
            {
                DateTime beforeDate;
                DateTime lastDate;
                // Only input that parses as a date is used. It is reformatted as yyyy-MM-dd, and
                // the range covers 00:00:01 on the first day to 23:59:59 on the last.
                if (DateTime.TryParse(Request.Form["before"].ToString(), out beforeDate) && DateTime.TryParse(Request.Form["last"].ToString(), out lastDate))
                {
                    string before = beforeDate.ToString("yyyy-MM-dd");
                    string last = lastDate.ToString("yyyy-MM-dd");
                    sql = sql + " and Pay_time between '" + before + " 00:00:01' and '" + last + " 23:59:59' ";
                    Session.Add("value", sql);
                    // Stores the chosen range in zuo/today so getState restores it for later
                    // loads.
                    Session.Add("zuo", before);
                    Session.Add("today", last);
                }
                else
                {
                    SetError("您填写的时间格式有错误,请重新填写");
                }
            }
        }
        protected string zuo;//昨天
        protected string today;//今天
        protected string Tommorew;//明天
        /// <summary>
        /// Dates come from the server clock at construction, so they follow the server's time zone.
        /// </summary>
        public Tongji()
        {
            System.DateTime time = System.DateTime.Now;

            today = time.ToString("yyyy-MM-dd");

            time = System.DateTime.Now;
            time = time.AddDays(1);
            Tommorew = time.ToString("yyyy-MM-dd");

            time = System.DateTime.Now;//只能得到当天时间
            time = time.AddDays(-1);
            zuo = time.ToString("yyyy-MM-dd");
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.HeaderControl1.Select = "tongji";

            this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));

            // A non-numeric pagenum only sets an error and leaves pagenum at 0.
            if (Request["pagenum"] != null)
            {
                if (Utility.IsNum(Request["pagenum"].ToString()))
                {
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");
                }
            }

            getName();

            // A fresh visit drops any stored filter so the list starts from paid orders only. The
            // keys are removed only when all three exist.
            if (this.IsPostBack == false)//如果是第一次加载 清空 sql
            {
                sql = sql == null ? "" : sql;
                if (Session["zuo"] != null && Session["today"] != null && Session["value"] != null)
                {
                    Session.Remove("zuo");
                    Session.Remove("today");
                    Session.Remove("value");
                }
            }
            else if (Request.HttpMethod == "POST")
            {
                // setState must run first: it appends and stores the filter, and getState then
                // reloads sql from session, so the stored filter replaces the local one.
                setState();
                getState();
            }
            try
            {
                // Any failure while querying or counting is reported as a date format error.
                getValue(index, 10, sql);
                pageSum(sql, index);
            }
            catch (Exception)
            {
                SetError("您填写的时间格式有错误,请重新填写");
            }
        }

        protected void AspNetPager2_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Skips the first (NewPageIndex - 1) * index ids in descending Id order. With index 10
            // and page 3, the top 20 ids matching the same filter are excluded.
            sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * index + " Id from [Order] where " + sql + " order by Id desc ) ";

            try
            {
                getValue(index, 10, sql);
            }
            catch (Exception)
            {
                SetError("您填写的时间格式有错误,请重新填写");
            }
        }
        /// <summary>
        /// 查询，绑定数据
        /// </summary>
        /// <param name="index">pageSize大小</param>
        /// <param name="page"></param>
        /// <param name="str">查询Where语句</param>
        private void getValue(int index, int page, string str)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (Order order in orderlist.GetList(index, 50, str))
            {
                // Rows alternate, and the first row (i = 0) gets the 'alt' class.
                if (i % 2 != 0)
                {
                    sb.Append("<tr>");
                }
                else
                {
                    sb.Append("<tr class='alt'>");
                }
                i++;
                sb.Append("<td>" + order.Id + "</td>");
                team = teamlist.GetModel(order.Team_id);
                // An order with no team or an empty title is treated as a cart order, and its
                // detail items are listed numbered from 1.
                if (team != null && team.Title.ToString() != "")
                {
                    sb.Append("<td><a class='deal-title' href='../team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
                }
                else//购物车类型的订单
                {
                    detaillist = detailbll.Searchorderdetail(order.Id);
                    sb.Append("<td>&nbsp;");
                    int j = 0;
                    foreach (var item in detaillist)
                    {
                        j++;
                        sb.Append("(<a class='deal-title' href='../team.aspx?id=" + item.Teamid + "' target='_blank'>" + j + ":");
                        // A detail item whose team no longer exists shows an empty title.
                        sb.Append(teamlist.GetModel(Convert.ToInt32(item.Teamid)) == null ? "" : teamlist.GetModel(Convert.ToInt32(item.Teamid)).Title);
                        sb.Append("</a>)<br>");
                    }
                    sb.Append("</td>");
                }

                user = userlist.GetModel(order.User_id);
                // A user with a name gets a link to the user view. One with only an email shows it
                // unlinked, and no user gives an empty cell.
                if (user != null && user.Username != "")
                {
                    sb.Append("<td><a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + user.Id + "'>" + HttpUtility.HtmlEncode(user.Username) + "</a><br/>(" + HttpUtility.HtmlEncode(user.Email) + ")</td>");
                }
                else if (user != null && user.Email != "")
                {
                    sb.Append("<td>" + HttpUtility.HtmlEncode(user.Username) + "<br/>(" + HttpUtility.HtmlEncode(user.Email) + ")</td>");
                }
                else
                {
                    sb.Append("<td>&nbsp;</td>");
                }

                if (order.Ip_Address != "")
                {
                    // This literal source value is highlighted in red instead of linked.
                    if (order.Ip_Address == "自行输入网址")
                    {
                        sb.Append("<td style='color:red;'>" + order.Ip_Address + "</td>");
                    }
                    else
                    {
                        string source = order.Ip_Address;
                        string encodedSource = HttpUtility.HtmlEncode(source);
                        Uri sourceUri;
                        // Only absolute http or https sources become links; anything else is shown
                        // as encoded text.
                        if (Uri.TryCreate(source, UriKind.Absolute, out sourceUri) && (sourceUri.Scheme == Uri.UriSchemeHttp || sourceUri.Scheme == Uri.UriSchemeHttps))
                        {
                            sb.Append("<td><div style='width:140px; overflow: hidden;';overflow:'hidden'><a target='_blank' href='" + encodedSource + "' alt='" + encodedSource + "'>" + encodedSource + "</a></div></td>");
                        }
                        else
                        {
                            sb.Append("<td><div style='width:140px; overflow: hidden;';overflow:'hidden'>" + encodedSource + "</div></td>");
                        }
                    }
                }
                else
                {
                    sb.Append("<td>&nbsp;</td>");
                }
                sb.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + order.Id + "&pagenum=" + pagenum + "' class='ajaxlink'>详情</a></td>");
                sb.Append("</tr>");
            }
            Literal2.Text = sb.ToString();
        }



        /// <summary>
        /// 数据条数统计
        /// </summary>
        /// <param name="where">查询Where语句</param>
        /// <param name="count">pageSize大小</param>
        private void pageSum(string where, int count)
        {
            this.AspNetPager2.AlwaysShow = true;

            // The pager is reset to page 1 and its count taken from the full filtered list on
            // every call.
            AspNetPager2.CurrentPageIndex = 1;

            AspNetPager2.PageSize = count;

            AspNetPager2.RecordCount = orderlist.GetModelList(where).Count;
            this.AspNetPager2.DataBind();
        }

        private void getName()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr >");
            sb.Append("<td width='40'>ID</td>");
            sb.Append("<td width='300'>项目名称</td>");
            sb.Append("<td width='100'>用户</td>");
            sb.Append("<td width='200'>来源地址</td>");
            sb.Append("<td width='40'>详情</td>");
            sb.Append("</tr>");
            Literal1.Text = sb.ToString();
        }
    }
}
