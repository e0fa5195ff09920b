using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using System.Text;
using System.Collections.Generic;
namespace tuan.Web.WebPage
{
    /// <summary>
    /// Admin list of orders paid during the chosen day but created before it. The list is filtered
    /// by state and optionally by user name prefix, email prefix and team id.
    /// </summary>
    public class Dingdan_Pay_Today : tuanWeb.OrderBBasePage
    {
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected Maticsoft.Web.WebPage.Dingdan Dingdan1;
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.HtmlControls.HtmlInputText team_id;
        protected System.Web.UI.HtmlControls.HtmlInputText uemail;
        protected System.Web.UI.HtmlControls.HtmlInputText uname;

        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.BLL.Order orders = new Maticsoft.BLL.Order();
        public int pagenum = 0;
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        protected string type;
        protected string state;
        public string time;
        protected string typeValue;

        /// <summary>
        /// Resetting pagenum to 0 makes getWeifu take the pager's current index.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            pagenum = 0;
            getWeifu();
        }
        //动态删除一个订单及详细
        private void deleteOrder(int id)
        {
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            bll.Delete(id);
        }

        /// <summary>
        /// Returns an empty option followed by hours 0 to 23.
        /// </summary>
        public string getTime()
        {
            StringBuilder str = new StringBuilder();
            str.Append("<option value=''></option>");
            for (int i = 0; i < 24; i++)
            {
                str.Append("<option value='" + i + "'>" + i + "</option>");
            }
            return str.ToString();
        }

        private static string SqlSafe(string value)
        {
            // Each single quote is doubled, so O'Brien becomes O''Brien and the value stays inside
            // a quoted SQL literal. null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        //静态获得行
        private void getWeifu()
        {
            // The state condition is always present. A null typeValue yields State=''.
            string strWhere = " 1=1 and State='" + SqlSafe(typeValue) + "' ";
            if (uname.Value != "")
            {
                strWhere = strWhere + "and username like '" + SqlSafe(uname.Value) + "%'";
            }
            if (uemail.Value != "")
            {
                strWhere = strWhere + " and Email like '" + SqlSafe(uemail.Value) + "%'";
            }
            if (team_id.Value != "")
            {
                int teamIdValue;
                // A team id that is not an integer adds no condition and raises no error.
                if (int.TryParse(team_id.Value, out teamIdValue))
                {
                    strWhere = strWhere + " and Team_id=" + teamIdValue;
                }
            }
            // For a time value D, pay time must fall between D 00:00:00 and D 23:59:59, and
            // creation must be strictly before D 00:00:00.
            strWhere = strWhere + " and( Pay_time between '" + SqlSafe(time) + " 00:00:00' and '" + SqlSafe(time) + " 23:59:59') and create_time < '" + SqlSafe(time) + " 00:00:00' ";

            StringBuilder strb = new StringBuilder();
            StringBuilder strb2 = new StringBuilder();


            strb.Append("<tr >");
            strb.Append("<th width='40'>ID</th>");
            strb.Append("<th class='xiangmu'>项目</th>");
            strb.Append("<th width='70'>用户</th>");
            strb.Append("<th width='30' nowrap>数量</th>");
            strb.Append("<th width='50' nowrap>总款</th>");
            strb.Append("<th width='50' nowrap>支付方式</th>");
            strb.Append("<th width='50' nowrap>余付</th>");
            strb.Append("<th width='50' nowrap>支付</th>");
            strb.Append("<th width='30' nowrap>操作</th>");
            strb.Append("</tr>");
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teamdal = new Maticsoft.BLL.Team();
            Maticsoft.Model.UserInfo umodel = new Maticsoft.Model.UserInfo();
            Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
            Maticsoft.BLL.Order orderdal = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
            //判断当前页
            if (pagenum == 0)
            {
                // A pagenum taken from the query string is kept. Only 0 is replaced. The query
                // itself always uses CurrentPageIndex; pagenum only feeds the detail links.
                pagenum = AspNetPager1.CurrentPageIndex;
            }

            // The detail join yields one row per order detail. An order with several details
            // therefore spans several rows sharing one Id, and sorting by Id keeps them adjacent.
            string tableName = " (SELECT  orderdetail.Num, orderdetail.Teamid, orderdetail.Teamprice, Team.Title, Team_1.Title AS team_title, [Order].*, [User].Email,[User].Username FROM Team RIGHT OUTER JOIN [Order] LEFT OUTER JOIN [User] ON [Order].User_id = [User].Id ON Team.Id = [Order].Team_id LEFT OUTER JOIN Team AS Team_1 INNER JOIN orderdetail ON Team_1.Id = orderdetail.Teamid ON [Order].Id = orderdetail.Order_id) ttt1 ";
            Pagers pager = DbHelperSQL.SelectByPager("*", strWhere, " Id desc, pay_time desc ", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, tableName, "", "");
            if (pager.MyData.Rows.Count > 0)
            {
                int rowIndex = 0;
                int lastId = 0;
                for (int k = 0; k < pager.MyData.Rows.Count; k++)
                {
                    DataRow dr = pager.MyData.Rows[k];
                    // Only the first row of each order Id is rendered, and its repeats are
                    // skipped. lastId starts at 0, so an order with Id 0 would never be drawn.
                    if (lastId != Convert.ToInt32(dr["Id"].ToString()))
                    {
                        // rowIndex counts rendered orders, not data rows. Striping alternates per
                        // order, starting with 'alt'.
                        if (rowIndex % 2 != 0)
                        {
                            strb2.Append("<tr>");
                        }
                        else
                        {
                            strb2.Append("<tr class='alt'>");
                        }
                        strb2.Append("<td>" + dr["Id"].ToString() + "</td>");
                        lastId = Convert.ToInt32(dr["Id"].ToString());
                        teammodel = teamdal.GetModel(int.Parse(dr["Team_id"].ToString()));
                        // When the order's Team_id matches no team, the project cell lists every
                        // detail's team, numbered from 1. A team that no longer exists shows an
                        // empty title.
                        if (teammodel == null)
                        {
                            detaillist = detailbll.Searchorderdetail(Convert.ToInt32(dr["Id"]));
                            strb2.Append("<td>&nbsp;");
                            int num = 0;
                            foreach (Maticsoft.Model.orderdetail md in detaillist)
                            {
                                num++;
                                strb2.Append("(<a class='deal-title' href='../team.aspx?id=" + md.Teamid + "' target='_blank'>" + num + ":");
                                strb2.Append(teambll.GetModel(Convert.ToInt32(md.Teamid)) == null ? "" : HttpUtility.HtmlEncode(teambll.GetModel(Convert.ToInt32(md.Teamid)).Title));
                                strb2.Append("</a>)<br>");
                            }
                            strb2.Append("</td>");
                        }
                        else
                        {
                            strb2.Append("<td>" + dr["Team_id"] + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + dr["Team_id"].ToString() + "' target='_blank'>" + HttpUtility.HtmlEncode(teammodel.Title) + "</a>)</td>");
                        }
                        umodel = ubll.GetModel(int.Parse(dr["User_id"].ToString()));
                        strb2.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + dr["User_id"] + "' class='ajaxlink'>");
                        if (umodel != null)
                        {
                            strb2.Append(HttpUtility.HtmlEncode(umodel.Email) + "<br/>" + HttpUtility.HtmlEncode(umodel.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.UrlEncode(umodel.Mobile) + "' class='ajaxlink'>短信</a></td>");
                        }
                        else
                        {
                            strb2.Append("&nbsp;</td>");
                        }
                        strb2.Append("<td>" + dr["Quantity"] + "</td>");
                        string currency = "¥";
                        // The currency falls back to ¥ when ASSystem is null.
                        if (ASSystem != null)
                        {
                            currency = ASSystem.Currency;
                        }
                        strb2.Append("<td><span class='money'>" + currency + "</span>" + dr["Origin"] + "</td>");
                        switch (dr["Service"].ToString().ToLower())
                        {
                            case "yeepay":
                                strb2.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                                break;
                            case "alipay":
                                strb2.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                                break;
                            case "tenpay":
                                strb2.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                                break;
                            case "chinabank":
                                strb2.Append("<td><span class='money'>&nbsp;</span>网银在线</td>");
                                break;
                            case "credit":
                                strb2.Append("<td><span class='money'>&nbsp;</span>余额付款</td>");
                                break;
                            case "cash":
                                strb2.Append("<td><span class='money'>&nbsp;</span>线下支付</td>");
                                break;
                            case "chinamobilepay":
                                strb2.Append("<td><span class='money'>&nbsp;</span>中国移动</td>");
                                break;
                            // Unrecognised services are labelled the same as cash.
                            default:
                                strb2.Append("<td><span class='money'>&nbsp;</span>线下支付</td>");
                                break;
                        }
                        strb2.Append("<td><span class='money'>" + currency + "</span>" + dr["Credit"] + "</td>");
                        strb2.Append("<td><span class='money'>" + currency + "</span>" + dr["Money"] + "</td>");
                        // Paid orders get a details link. Any other state gets a delete link
                        // handled by Dingdan_Pay.aspx.
                        if (dr["state"].ToString() == "pay")
                        {
                            strb2.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + dr["Id"] + "&pagenum=" + pagenum + "' class='ajaxlink'>详情</a></td>");
                        }
                        else
                        {
                            strb2.Append("<td class='op' nowrap><a href='Dingdan_Pay.aspx?del=" + dr["Id"] + "'>删除</a></td>");
                        }
                        strb2.Append("</tr>");
                        rowIndex++;
                    }
                }
            }
            // This is set even when nothing matches, so the pager reflects zero records.
            AspNetPager1.RecordCount = pager.TotalRecords;

            Literal1.Text = strb.ToString();
            Literal2.Text = strb2.ToString();
        }




        //page加载函数
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //公共代码，抄袭，跳转
            if (Request.QueryString["state"] != null && Request.QueryString["time"] != null && Request.QueryString["state"].ToString() != ""
                && Request.QueryString["time"].ToString() != "")
            {
                // Any state other than "pay" is labelled as unpaid.
                if (Request.QueryString["state"].ToString() == "pay")
                {
                    type = "已付款订单";
                }
                else
                {
                    type = "未付款订单";
                }
                // Copying the filter into session keeps it across postbacks and page changes. It
                // is updated only when both state and time are non-empty.
                Session.Add("type", type);
                Session.Add("time", Request.QueryString["time"].ToString());
                Session.Add("typeValue", Request.QueryString["state"].ToString());


            }
            //通过筛选改变查找数据操作
            if (Session["time"] != null && Session["typeValue"] != null && Session["type"] != null)
            {
                time = Session["time"].ToString();
                typeValue = Session["typeValue"].ToString();
                type = Session["type"].ToString();


            }
            HeaderControl1.Select = tuanWeb.BasePage.order;
            //翻页操作
            if (Request["pagenum"] != null)
            {
                // A non-numeric pagenum reports an error, but the list is still rendered.
                if (Utility.IsNum(Request["pagenum"].ToString()))
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                else
                    SetError("友情提示：参数非法");
            }

            //筛选操作
            getWeifu();
        }
    }
}
