using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.Model;
using tuanWeb;
using Maticsoft.DBUtility;
using Wuqi.Webdiyer;
using Utils;
using Maticsoft.BLL;
namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Lists the orders paid through one service within one day, and marks a single order as paid
    /// when an id is given.
    /// </summary>
    public class Dingdan_TodaySum : tuanWeb.OrderBBasePage
    {
        public int pagenum = 0;

        string sqlwhere = " 1=1  ";
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();
        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        /// <summary>
        /// Setting pagenum to 0 makes getWeifu take the page from AspNetPager1.CurrentPageIndex
        /// instead of a pagenum request value.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            pagenum = 0;
            getWeifu();
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="id"></param>
        private void deleteOrder(int id)
        {
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            bll.Delete(id);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = tuanWeb.BasePage.order;
            // The service and time filter is copied from the query string into Session. Later
            // requests without those parameters, such as pager clicks, reuse the last stored
            // values.
            if (Request.QueryString["service"] != null && Request.QueryString["time"] != null && Request.QueryString["service"].ToString() != "" && Request.QueryString["time"].ToString() != "")
            {
                switch (Request.QueryString["service"].ToString().ToLower())
                {
                    case "yeepay": serviceValue = "易宝付款";
                        break;
                    case "alipay": serviceValue = "支付宝付款";
                        break;
                    case "tenpay": serviceValue = "财富通付款";
                        break;
                    case "chinabank": serviceValue = "网银在线";
                        break;
                    case "credit": serviceValue = "余额付款";
                        break;
                    case "cash": serviceValue = "线下支付";
                        break;
                    case "chinamobilepay": serviceValue = "中国移动付款";
                        break;
                }
                // An unrecognised service leaves serviceValue null, so null is stored. The check
                // below then fails, and service and time stay null for this request.
                Session.Add("service", Request.QueryString["service"].ToString());
                Session.Add("time", Request.QueryString["time"].ToString());
                Session.Add("serviceValue", serviceValue);
            }
            if (Session["service"] != null && Session["time"] != null && Session["serviceValue"] != null)
            {
                service = Session["service"].ToString();
                time = Session["time"].ToString();
                serviceValue = Session["serviceValue"].ToString();
            }
            // A non-numeric pagenum shows an error and leaves pagenum at 0, so the page number
            // falls back to the pager.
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
            // Runs only on the first request, not on postbacks of the same URL.
            if (!Page.IsPostBack&& Request["id"] != null)
            {
                SetSuccess("修改成功！");
                Updateorder(Convert.ToInt32(Request["id"].ToString()));
            }
            getType();
            getWeifu();
        }
        public void Updateorder(int id)
        {
            ordermodel = orderbll.GetModel(id);
            // An order already in state "pay" returns at once, so this method never issues coupons
            // or texts twice for it.
            if (ordermodel.State == "pay")
            {
                return;
            }
            teammodel = teambll.GetModel(ordermodel.Team_id);
            usermodel = userbll.GetModel(ordermodel.User_id);
            //是否券
            if (teammodel != null && teammodel.Delivery == "coupon")
            {
                // One coupon and one SMS per unit of Quantity. Example: Quantity 3 gives 3 coupons
                // and 3 messages, while Quantity 0 gives none. The same coupmodel instance is
                // refilled on each pass before Add.
                for (int i = 0; i < ordermodel.Quantity; i++)
                {
                    coupmodel.Team_id = ordermodel.Team_id;
                    coupmodel.Order_id = id;
                    coupmodel.Type = "consume";
                    coupmodel.Credit = teammodel.Credit;
                    coupmodel.Consume = "N";
                    coupmodel.User_id = ordermodel.User_id;
                    coupmodel.Create_time = System.DateTime.Now;
                    coupmodel.Expire_time = teammodel.Expire_time;
                    coupmodel.Partner_id = teammodel.Partner_id;
                    coupmodel.Id = Helper.GetRandomString(12);
                    coupmodel.Secret = Utility.GetCouponpass();
                    coupbll.Add(coupmodel);
                    // Without the system record, the message has no site-name prefix.
                    sysmodel = sysbll.GetModelByCache(1);
                    string couponname = "";
                    if (sysmodel != null)
                    {
                        couponname = sysmodel.sitename;
                    }
                    List<string> numbers = new List<string>();
                    numbers.Add(usermodel.Mobile);
                    // The text carries the coupon number, its secret and the expiry, written as
                    // yyyy年MM月dd日.
                    string Content = couponname + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                    Maticsoft.BLL.Order.SendSMS(numbers, Content);
                }
            }
            // The state changes only after every coupon has been added. Admin_id records the
            // back-office user who confirmed payment.
            ordermodel.State = "pay";
            ordermodel.Admin_id = AsUser.Id;
            ordermodel.Pay_time = DateTime.Now;
            orderbll.Update(ordermodel);
            getType();
            getWeifu();
        }

        /// <summary>
        /// Builds a blank option followed by hours 0 to 23.
        /// </summary>
        public string getTime()//时间段
        {
            
            StringBuilder sb = new StringBuilder();
            sb.Append("<option value=''></option>");
            for (int i = 0; i < 24; i++)
            {
                sb.Append("<option value='" + i + "'>" + i + "</option>");
            }
            return sb.ToString();
        }
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected Dingdan Dingdan1;
        protected UserControls_FooterControl FooterControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected HtmlInputText team_id;
        protected HtmlInputText uemail;
        protected HtmlInputText uname;
        protected Literal Literal1;//列表头
        protected Literal Literal2;//搜索数据
        protected string service;
        private string time;
        protected string serviceValue;
        private void getType()//列表头
        {
            StringBuilder buff = new StringBuilder();
            buff.Append("<tr >");
            buff.Append("<th width='40'>ID</th>");
            buff.Append("<th class='xiangmu'>项目</th>");
            buff.Append("<th width='70'>用户</th>");
            buff.Append("<th width='30' nowrap>数量</th>");
            buff.Append("<th width='50' nowrap>总款</th>");            
            buff.Append("<th width='50' nowrap>支付方式</th>");          
            buff.Append("<th width='50' nowrap>余付</th>");
            buff.Append("<th width='50' nowrap>支付</th>");
            buff.Append("<th width='30' nowrap>操作</th>");       
            buff.Append("</tr>");
            Literal1.Text = buff.ToString();//返回数据显示在列表里
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, for example O'Neil
        /// becomes O''Neil. Null stays null and concatenates as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void getWeifu()
        {
            
            // The filter is rebuilt on every call, and it always restricts by payment service.
            sqlwhere = " service='" + SqlText(service) + "' ";
            if (uname.Value != "")
            { 
                sqlwhere += " and username like '" + SqlText(uname.Value) + "%'"; 
            }
            if (uemail.Value != "") 
            { 
                sqlwhere += " and Email like '" + SqlText(uemail.Value) + "%'"; 
            }
            int teamId;
            // A team id that does not parse as an integer is ignored rather than rejected.
            if (team_id.Value != "" && int.TryParse(team_id.Value, out teamId)) 
            { 
                sqlwhere += " and Team_id=" + teamId; 
            }
            int TotalCount =0;
            // time is expected to be a date part. The two suffixes turn it into a range covering
            // the whole day.
            string sqlStr = sqlwhere + " and (pay_time between '" + SqlText(time) + " 00:00:00' and '" + SqlText(time) + " 23:59:59')";
            StringBuilder sbrHtml = new StringBuilder();
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

            Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order model = new Maticsoft.Model.Order();
            // A pagenum of 0 means no explicit page was requested.
            if (pagenum == 0)
            {
                pagenum = AspNetPager1.CurrentPageIndex;
            }

            // Joining user onto order lets the username and email filters apply to order rows.
            string tableName = "(select [order].*,[user].email,Username from [order] inner join [user] on([order].User_id=[user].id)) ttt1";
            // Newest payments come first, and Id breaks ties so the paging order is stable.
            // TotalCount is the match count across all pages.
            DataSet ds = DbHelperSQL.Page(AspNetPager1.PageSize, pagenum, tableName, sqlStr, " pay_time desc, Id desc", "*", out TotalCount);



            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    int oldid = 0;
                    int qunum = 0;
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {

                        DataRow rows = ds.Tables[0].Rows[i];
                        // Consecutive rows with the same Id are skipped. qunum counts only the
                        // rows actually written, so row colours alternate per order, starting with
                        // a plain row.
                        if (System.Convert.ToInt32(rows["Id"].ToString()) != oldid)
                        {
                            if (qunum % 2 == 0)
                            {
                                sbrHtml.Append("<tr>");
                            }
                            else
                            {
                                sbrHtml.Append("<tr class='alt'>");
                            }
                            sbrHtml.Append("<td>" + rows["Id"].ToString() + "</td>");//ID
                            oldid = System.Convert.ToInt32(rows["Id"].ToString());
                            //ID
                            teammodel = teambll.GetModel(int.Parse(rows["Team_id"].ToString()));
                            // An order with no matching team lists its items from orderdetail
                            // instead, numbered from 1.
                            if (teammodel == null)
                            {
                                detaillist = detailbll.Searchorderdetail(Convert.ToInt32(rows["Id"].ToString()));
                                sbrHtml.Append("<td>&nbsp;");
                                int num = 0;
                                foreach (Maticsoft.Model.orderdetail m in detaillist)
                                {
                                    num++;
                                    sbrHtml.Append("(<a class='deal-title' href='../team.aspx?id=" + m.Teamid + "' target='_blank'>" + num + ":");
                                    sbrHtml.Append(teambll.GetModel(Convert.ToInt32(m.Teamid)) == null ? "" : teambll.GetModel(Convert.ToInt32(m.Teamid)).Title);
                                    sbrHtml.Append("</a>)<br>");
                                }
                                sbrHtml.Append("</td>");

                            }
                            else
                            {
                                sbrHtml.Append("<td>" + rows["Team_id"] + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + rows["Team_id"].ToString() + "' target='_blank'>" + HttpUtility.HtmlEncode(teammodel.Title) + "</a>)</td>");
                            }

                            //会员
                            usermodel = userbll.GetModel(int.Parse(rows["User_id"].ToString())); ;
                            if (usermodel != null)
                            {
                                // Mobile is URL-encoded for the query string, then HTML-encoded
                                // because it sits inside an href attribute.
                                sbrHtml.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + rows["User_id"] + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(usermodel.Email) + "<br/>" + HttpUtility.HtmlEncode(usermodel.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(usermodel.Mobile)) + "' class='ajaxlink'>短信</a></td>");

                            }
                            else
                            {
                                sbrHtml.Append("<td>&nbsp;</td>");
                            }
                            //会员
                            //消费点数、商品数量
                            sbrHtml.Append("<td>" + rows["Quantity"] + "</td>");
                            //消费点数、商品数量
                            //总款
                            string currency = "¥";
                            // Falls back to ¥ when there are no system settings.
                            if (ASSystem != null)
                            {
                                currency = ASSystem.Currency;
                            }
                            sbrHtml.Append("<td><span class='money'>" + currency + "</span>" + rows["Origin"] + "</td>");
                            //总款
                            //支付工具
                            if (rows["Service"].ToString().ToLower() == "yeepay")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                            }
                            else if (rows["Service"].ToString().ToLower() == "alipay")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                            }
                            else if (rows["Service"].ToString().ToLower() == "tenpay")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                            }
                            else if (rows["Service"].ToString().ToLower() == "chinamobilepay")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>移动支付</td>");
                            }
                            else if (rows["Service"].ToString().ToLower() == "chinabank")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>网银在线</td>");
                            }
                            else if (rows["Service"].ToString().ToLower() == "credit")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>余额付款</td>");
                            }
                            else if (rows["Service"].ToString().ToLower() == "cash")
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>线下支付</td>");
                            }
                            else
                            {
                                sbrHtml.Append("<td><span class='money'>&nbsp;</span>未支付</td>");
                            }
                            //支付工具
                            //余付
                            sbrHtml.Append("<td><span class='money'>" + currency + "</span>" + rows["Credit"] + "</td>");
                            //余付
                            //支付
                            sbrHtml.Append("<td><span class='money'>" + currency + "</span>" + rows["Money"] + "</td>");
                            //支付
                            //操作
                            sbrHtml.Append("<td class='op' nowrap><a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&orderview=" + rows["id"] + "&pagenum=1'>详情</a></td>");

                            //操作
                            sbrHtml.Append("</tr>");
                            qunum++;
                        }

                    }

                }
            }
            //提交到分页控件进行绑定            
            AspNetPager1.RecordCount = TotalCount;
            //结束创建列表
            Literal2.Text = sbrHtml.ToString();//返回数据显示在列表里
        }
    }
}
