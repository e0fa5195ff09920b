/*
 * Several web classes share this source. A dashboard page walks the dates from this week's Monday
 * up to today and, for each, queries paid orders, unpaid counts, new users and touched orders,
 * writing display strings into seven-slot arrays indexed by weekday plus week totals. A category
 * form fills itself on GET and inserts or updates on POST depending on whether an id arrived. A
 * cart class applies a voucher card to one detail line and its order after checking ownership,
 * scope, validity window and prior use. Smaller classes build a bulletin block, a partner menu and
 * an unsubscribe action.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Maticsoft.Web.WebPage.UserControls;
using Utils;
using System.Collections.Generic;
using System.Web.Services;
using System.Data.SqlClient;
using tuanWeb;

/// <summary>
/// Dashboard page. Each seven-slot array below has one slot per weekday starting with Monday, and
/// on a given load only the slots from Monday up to today's are filled; later slots stay null.
/// </summary>
public class WebPage_Index_Index : BBasepage
{
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;

    #region
    /// <summary>
    /// Display strings read by the markup: per-day values carry a unit suffix (个 for counts of
    /// users or items, 单 for orders, 元 for money), and the matching *Sum fields hold the week
    /// totals, all written by setValue.
    /// </summary>
    protected string[] UserDay = new string[7];

    /// <summary>
    /// Raw per-day registration counts, kept as numbers so they can be added into the week total
    /// before being formatted into UserDay.
    /// </summary>
    private int[] userDayTime = new int[7];
    protected string[] OrderDay_UnPay = new string[7];
    protected string OrderDay_UnPaySum = "";
    protected string[] OrderDay_Pay = new string[7];
    protected string OrderDay_PaySum = "";
    protected string[] OrderDay_Pay_Today = new string[7];
    protected string[] OrderDay = new string[7];
    protected string[] money = new string[7];
    protected string[] alipay = new string[7];
    protected string[] Yue = new string[7];
    protected string[] count = new string[7];
    protected string[] tenpay = new string[7];
    protected string[] yeepay = new string[7];
    protected string[] guanli = new string[7];
    protected string[] chinabank = new string[7];
    protected string[] mobile = new string[7];
    /// <summary>
    /// Inline style per weekday slot; getWeek sets today's slot to the red style and clears the
    /// other six on each call.
    /// </summary>
    protected string[] color = new string[7];
    protected string UserDaySum = "";
    protected string OrderDaySum = "";
    protected string countSum = "";
    protected string moneySum = "";
    protected string chinabankSum = "";
    protected string YueSum = "";
    protected string caifutongSum = "";
    protected string alipaySum = "";
    protected string yeepaySum = "";
    protected string tenpaySum = "";
    protected string guanliSum = "";
    protected string mobileSum = "";

    /// <summary>
    /// Per-day order counts for the yeepay service. Like zhifubao, caifutong, yidong, wangyin and
    /// yue below, a slot holds a link to the filtered order list when the count is above zero and
    /// plain text otherwise.
    /// </summary>
    protected string[] yibao = new string[7];



    protected string yibaoSum = "";

    protected string[] zhifubao = new string[7];


    protected string zhifubaoSum = "";

    protected string[] caifutong = new string[7];

    protected string[] yidong = new string[7];


    protected string yidongSum = "";

    protected string[] yue = new string[7];

    protected string realPaySum = "";
    /// <summary>
    /// Per-day gross Origin minus the Credit total and the cash total, formatted with the money
    /// suffix; realPaySum is the week total of the same difference.
    /// </summary>
    protected string[] realPay = new string[7];
    protected string[] wangyin = new string[7];
    protected string wangyinSum = "";
    protected string yueSum = "";

    /// <summary>
    /// Whole-table row counts for teams, users, orders and mail subscribers, filled at the end of
    /// setValue.
    /// </summary>
    protected string strTotalTeam = "";
    protected string strUserTotal = "";
    protected string strOrderTotal = "";
    protected string strEmailTotal = "";

    /// <summary>
    /// Returns the dates from this week's Monday through today, oldest first, as yyyy-M-d strings
    /// without zero padding, and sets today's color slot. Example: on a Wednesday it yields the
    /// dates for Monday, Tuesday and Wednesday and marks color[2] red, so setValue fills slots 0 to
    /// 2.
    /// </summary>
    private List<string> getWeek()
    {
        List<string> week = new List<string>();
        // DayOfWeek.ToString() gives the English enum name whatever the culture, which is what the
        // case labels match.
        string weatWeek = DateTime.Today.DayOfWeek.ToString();
        switch (weatWeek)
        {
            case "Monday":

                week.Clear();
                // On Monday the list holds only today, so setValue's loop runs once and fills slot
                // 0.
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = @"style='color:red;'";
                color[1] = "";
                color[2] = "";
                color[3] = "";
                color[4] = "";
                color[5] = "";
                color[6] = "";
                break;
            case "Tuesday":
                week.Clear();
                week.Add(DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = "";
                color[1] = @"style='color:red;'";
                color[2] = "";
                color[3] = "";
                color[4] = "";
                color[5] = "";
                color[6] = "";
                break;
            case "Wednesday":
                week.Clear();
                week.Add(DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = "";
                color[1] = "";
                color[2] = @"style='color:red;'";
                color[3] = "";
                color[4] = "";
                color[5] = "";
                color[6] = "";
                break;
            case "Thursday":
                week.Clear();
                week.Add(DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = "";
                color[1] = "";
                color[2] = "";
                color[3] = @"style='color:red;'";
                color[4] = "";
                color[5] = "";
                color[6] = "";
                break;
            case "Friday":
                week.Clear();
                week.Add(DateTime.Now.AddDays(-4).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = "";
                color[1] = "";
                color[2] = "";
                color[3] = "";
                color[4] = @"style='color:red;'";
                color[5] = "";
                color[6] = "";
                break;
            case "Saturday":
                week.Clear();
                week.Add(DateTime.Now.AddDays(-5).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-4).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = "";
                color[1] = "";
                color[2] = "";
                color[3] = "";
                color[4] = "";
                color[5] = @"style='color:red;'";
                color[6] = "";
                break;
            case "Sunday":
                week.Clear();
                week.Add(DateTime.Now.AddDays(-6).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-5).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-4).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-3).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-2).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
                week.Add(DateTime.Now.ToString("yyyy-M-d"));
                color[0] = "";
                color[1] = "";
                color[2] = "";
                color[3] = "";
                color[4] = "";
                color[5] = "";
                color[6] = @"style='color:red;'";
                break;
            default:
                break;

        }
        return week;
    }

    private Maticsoft.Model.Order order = new Maticsoft.Model.Order();
    /// <summary>
    /// Business object used in setValue to load each day's paid orders.
    /// </summary>
    private Maticsoft.BLL.Order orderlist = new Maticsoft.BLL.Order();
    protected string sql = "";
    #endregion

    /// <summary>
    /// The header tab is marked on every request; the statistics are built only on a request that
    /// is not a postback.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "index";

        if (!IsPostBack)
        {
            setValue();
        }
    }

    /// <summary>
    /// Builds every per-day and weekly figure. For each date from getWeek it loads that day's paid
    /// orders and sums amounts by service, then runs separate count queries for unpaid orders,
    /// orders paid that day but created earlier, new users and orders created or paid that day.
    /// userTimeSum is the slot index for the current date and advances once per date.
    /// </summary>
    private void setValue()
    {
        int totalYueCount = 0, totalzhifubao = 0, totalcaifutong = 0, totalYibao = 0, YiDong = 0, totalWangyinCount = 0;
        decimal totalRealPay = 0, totalyeepay = 0, totalalipay = 0, totaltenpay = 0, totalmobile = 0, totalYue = 0, totalguanli = 0, totalWangyin = 0;
        #region
        int carCount = 0;
        int userTimeSum = 0;
        int orderCountSum = 0;
        int totalPayCountDay = 0;
        int totalUnPayCountDay = 0;
        decimal total = 0;
        int totalRegisterCount = 0;

        // The week's first and last entries; on a Monday both are the same date.
        List<string> week = getWeek();
        string startAll = week[0];
        string endAll = week[week.Count - 1];

        DataTable allTemp = DbHelperSQL.Query(@"select sum(money) as money,DATEPART(year, create_time) as years,DATEPART(month, create_time) as months,DATEPART(day, create_time) as days from pay where order_id=0 and create_time>='" + startAll + " 00:00:01' and create_time<='" + endAll + " 23:59:59' group by DATEPART(year, create_time),DATEPART(month, create_time),DATEPART(day, create_time) ").Tables[0];
        
        foreach (string wee in week)
        {
            int carCountTemp = 0;
            decimal moneyTemp = 0;
            decimal alipay = 0;
            decimal Yue = 0;
            decimal tenpay = 0;
            decimal mobile = 0;
            decimal yeepay = 0;
            decimal chinabank = 0;
            decimal guanli = 0;
            int alipayOrderCountToday = 0;
            int tenpayOrderCountToday = 0;
            int yeepayOrderCountToday = 0;
            int chinabankOrderCountToday = 0;
            int mobileOrderCountToday = 0;

            int yueCountToday = 0;
            int payCountTemp = 0;
            int UnPayCountTemp = 0;
            int payTodayCountTemp = 0;

            // Orders created or paid within the date; feeds the day's order total.
            string selectDay = @" ((Create_time BETWEEN '" + wee + " 00:00:00' and '" + wee + " 23:59:59') or (pay_time between '" + wee + " 00:00:00' and '" + wee + " 23:59:59' )) ";
            // Creation within the date only.
            string selectYesterday = @"(Create_time BETWEEN '" + wee + " 00:00:00' and '" + wee + " 23:59:59')";
            // Payment within the date only; combined with State='pay' it selects orders whose
            // payment landed that day, whatever their creation date.
            string selectNow = @"(pay_time between '" + wee + " 00:00:00' and '" + wee + " 23:59:59' )";
            // Evaluates as unpaid orders created that day, or orders created that day whose
            // pay_time falls after the day ended, because and binds tighter than or.
            string unPaySel = @"(state='unpay' and (" + selectYesterday + ") or( " + selectYesterday + " and pay_time>'" + wee + " 23:59:59'))";
            // Orders created before the date but paid during it; with State='pay' this feeds the
            // bracketed figure in OrderDay_Pay_Today.
            string paySel = " Create_time < '" + wee + " 00:00:00' and (pay_time between '" + wee + " 00:00:00' and '" + wee + " 23:59:59' ) ";


            int carCount1 = 0;
            // Each paid order of the day adds one to the day's paid count, its Quantity to the
            // item count, its Credit to the balance total and its Origin to the gross total,
            // whichever service branch it takes.
            foreach (Maticsoft.Model.Order item in orderlist.GetModelList(selectNow + " and State='pay'"))
            {
                payTodayCountTemp += 1;
                // Service is lower-cased before each comparison, so stored case does not matter; a
                // value matching no branch still reaches the totals below but no per-service
                // figure.
                if (item.Service.ToLower() == "alipay")
                {
                    alipay += (decimal)item.Money;
                    alipayOrderCountToday += 1;
                }
                else if (item.Service.ToLower() == "yeepay")
                {
                    yeepay += (decimal)item.Money;
                    yeepayOrderCountToday += 1;
                }
                else if (item.Service.ToLower() == "tenpay")
                {
                    tenpay += (decimal)item.Money;
                    tenpayOrderCountToday += 1;
                }
                else if (item.Service.ToLower() == "chinamobilepay")
                {
                    mobile += (decimal)item.Money;
                    mobileOrderCountToday += 1;
                }
                else if (item.Service.ToLower() == "cash")
                {
                    // Cash orders add their Origin rather than Money and have no order count of
                    // their own.
                    guanli += (decimal)item.Origin;
                }
                else if (item.Service.ToLower() == "chinabank")
                {
                    chinabank += (decimal)item.Money;
                    chinabankOrderCountToday += 1;
                }
                else if (item.Service.ToLower() == "credit")
                {
                    // Credit orders are only counted here; their amount reaches Yue through
                    // item.Credit below, as with any paid order.
                    yueCountToday += 1;
                }
                carCount1 += item.Quantity;
                Yue += (decimal)item.Credit;
                moneyTemp += (decimal)item.Origin;

            }
            // Each per-day amount goes into this date's slot and into its week total; the
            // chinabank amounts accumulate in totalWangyin.
            this.yeepay[userTimeSum] = yeepay + "元";
            totalyeepay = (decimal)totalyeepay + yeepay;
            this.Yue[userTimeSum] = Yue + "元";
            totalYue = (decimal)totalYue + Yue;
            this.alipay[userTimeSum] = alipay + "元";
            totalalipay = (decimal)totalalipay + alipay;
            this.tenpay[userTimeSum] = tenpay + "元";
            totaltenpay = (decimal)totaltenpay + tenpay;
            this.mobile[userTimeSum] = mobile + "元";
            totalmobile = (decimal)totalmobile + mobile;
            this.chinabank[userTimeSum] = chinabank + "元";
            totalWangyin = (decimal)totalWangyin + chinabank;
            this.guanli[userTimeSum] = guanli + "元";
            totalguanli = (decimal)totalguanli + guanli;
            money[userTimeSum] = moneyTemp + "元";
            total = (decimal)total + moneyTemp;
            carCountTemp = carCount1;
            count[userTimeSum] = carCountTemp + "个";
            carCount = (int)carCount + carCountTemp;
            // Gross minus balance credit minus cash: 500 gross with 120 credit and 80 cash shows
            // 300元.
            realPay[userTimeSum] = (moneyTemp - Yue - guanli) + "元";
            totalRealPay = (decimal)totalRealPay + (moneyTemp - Yue - guanli);

            // A count above zero becomes a link to the order list for that service and date in a
            // new window; zero is shown as plain text. The blocks that follow repeat this for the
            // other services.
            if (yeepayOrderCountToday > 0)
            {
                yibao[userTimeSum] ="<a href='Dingdan_Service.aspx?service=yeepay&time=" + wee + "' target='_blank'>" + yeepayOrderCountToday + "单</a>";
            }
            else
            {
                yibao[userTimeSum] =yeepayOrderCountToday + "单";
            }
            totalYibao = (int)totalYibao + yeepayOrderCountToday;

            if (alipayOrderCountToday >0)
            {
                zhifubao[userTimeSum] ="<a href='Dingdan_Service.aspx?service=alipay&time=" + wee + "' target='_blank'>" + alipayOrderCountToday + "单</a>";
            }
            else
            {
                zhifubao[userTimeSum] = alipayOrderCountToday + "单";

            }
            totalzhifubao = (int)totalzhifubao + alipayOrderCountToday;

            if (tenpayOrderCountToday > 0)
            {
                caifutong[userTimeSum] ="<a href='Dingdan_Service.aspx?service=tenpay&time=" + wee + "' target='_blank'>" + tenpayOrderCountToday + "单</a>";
            }
            else
            {
                caifutong[userTimeSum] =tenpayOrderCountToday + "单";
            }

            totalcaifutong += tenpayOrderCountToday;

            if (mobileOrderCountToday >0)
            {
                yidong[userTimeSum] = "<a href='Dingdan_Service.aspx?service=chinamobilepay&time=" + wee + "' target='_blank'>" + mobileOrderCountToday + "单</a>";
            }
            else
            {
                yidong[userTimeSum]=mobileOrderCountToday + "单";
            }

            YiDong = (int)YiDong + mobileOrderCountToday;

            if (chinabankOrderCountToday > 0)
            {
                wangyin[userTimeSum] = "<a href='Dingdan_Service.aspx?service=chinabank&time=" + wee + "' target='_blank'>" + chinabankOrderCountToday + "单</a>";
            }
            else
            {
                wangyin[userTimeSum] =chinabankOrderCountToday + "单";
            }
            totalWangyinCount = (int)totalWangyinCount + chinabankOrderCountToday;

            if (yueCountToday > 0)
            {
                yue[userTimeSum] ="<a href='Dingdan_Service.aspx?service=credit&time=" + wee + "' target='_blank'>" + yueCountToday + "单</a>";
            }
            else
            {
                yue[userTimeSum] =yueCountToday + "单";
            }
            totalYueCount = (int)totalYueCount + yueCountToday;

            // The day's paid count links to the paid-order list for the date when it is above
            // zero.
            if (payTodayCountTemp > 0)
            {
                OrderDay_Pay[userTimeSum] ="<a href='Dingdan_Pay.aspx?time=" + wee + "&state=pay' target='_blank'>" + payTodayCountTemp + "单</a>";
            }
            else
            {
                OrderDay_Pay[userTimeSum] =  payTodayCountTemp + "单";
            }

            // GetCount returns a string (it is assigned straight to string fields below), so the
            // count is parsed here before use.
            UnPayCountTemp = Convert.ToInt32(GetCount("count(*)", unPaySel, "Order"));

            if (UnPayCountTemp >0)
            {
                OrderDay_UnPay[userTimeSum] = "<a href='Dingdan_Unpay.aspx?time=" + wee + "&state=unpay' target='_blank'>" + UnPayCountTemp + "单</a>";
            }
            else
            {
                OrderDay_UnPay[userTimeSum] = UnPayCountTemp + "单";
            }

            // Week total of the per-day unpaid counts.
            totalUnPayCountDay += (int)UnPayCountTemp;
            payCountTemp = Convert.ToInt32(GetCount("count(*)", paySel + " and State='pay'", "Order"));
            if (payCountTemp > 0)
            {
                OrderDay_Pay_Today[userTimeSum] = "(<a href='Dingdan_Pay_Today.aspx?time=" + wee + "&state=pay' target='_blank'>" + payCountTemp + "单</a>)";
            }
            else
            {
                OrderDay_Pay_Today[userTimeSum] = "(" + payCountTemp + "单)";
            }

            // The week's paid total adds payTodayCountTemp, the orders paid that day, not
            // payCountTemp, so the bracketed earlier-created figure is not summed on its own.
            totalPayCountDay += (int)payTodayCountTemp;

            // New users are counted by creation time within the date; the raw count is kept in
            // userDayTime and added to totalRegisterCount.
            userDayTime[userTimeSum] = int.Parse(GetCount("count(*)", "Create_time BETWEEN '" + wee + " 00:00:00' AND '" + wee + " 23:59:59'", "User"));
            UserDay[userTimeSum] = userDayTime[userTimeSum] + "个";
            totalRegisterCount = totalRegisterCount + userDayTime[userTimeSum];
            
            // The day's order total counts orders created or paid on the date, so an order created
            // one day and paid on another appears on both days.
            OrderDay[userTimeSum] = GetCount("count(*)", selectDay, "Order") + "单";
            orderCountSum += int.Parse(GetCount("count(*)", selectDay, "Order"));
            // Move to the next weekday's slot; after the loop it equals the number of dates in the
            // week list.
            userTimeSum++;
        }
        #endregion
        #region
        // These counts take no condition, unlike the per-day counts above.
        strTotalTeam = GetCount("count(*)", "",  "Team");
        strUserTotal = GetCount("count(*)", "",  "User");
        strOrderTotal = GetCount("count(*)", "", "Order");
        strEmailTotal = GetCount("count(*)", "",  "Mailer");
        // Week totals get the same unit suffixes as the per-day values.
        UserDaySum = totalRegisterCount + "个";
        OrderDaySum = orderCountSum + "单";
        OrderDay_UnPaySum = totalUnPayCountDay + "单";
        OrderDay_PaySum = totalPayCountDay + "单";
        countSum = carCount + "个";
        moneySum = total + "元";
        YueSum = totalYue + "元";
        alipaySum = totalalipay + "元";
        mobileSum = totalmobile + "元";
        yeepaySum = totalyeepay + "元";
        tenpaySum = totaltenpay + "元";
        chinabankSum = totalWangyin + "元";
        guanliSum = totalguanli + "元";
        realPaySum = totalRealPay + "元";

        yibaoSum =totalYibao + "单";
        zhifubaoSum = totalzhifubao + "单";
        caifutongSum = totalcaifutong + "单";
        yidongSum =  YiDong + "单";
        wangyinSum =totalWangyinCount + "单";
        yueSum = totalYueCount + "单";
        #endregion
    }


}

namespace Maticsoft.Web.WebPage.ajaxPage
{
    /// <summary>
    /// Category add and edit form. A GET fills the heading from Zone and the fields from update; a
    /// POST with the confirm button saves and returns to the referring page.
    /// </summary>
    public class NewType1 : System.Web.UI.Page
    {
        /// <summary>
        /// Category id from the request; empty makes the POST insert a new category, otherwise it
        /// updates the category with this id.
        /// </summary>
        protected string cid = string.Empty;
        /// <summary>
        /// Zone code of the category, first from the request, then overwritten by setMing or by the
        /// loaded record.
        /// </summary>
        protected string zone = string.Empty;
        /// <summary>
        /// Extra table rows rendered under the heading; only the express zone adds one.
        /// </summary>
        public string message = "";
        protected override void OnLoad(EventArgs e)
        {
            this.cid = Utils.Helper.GetString(Request["id"], string.Empty);
            this.zone = Utils.Helper.GetString(Request["zone"], string.Empty);
            if (Request.HttpMethod != "POST")
            {

                // A Zone parameter hides bian and sets the heading text from the zone code.
                if (Request["Zone"] != null)
                {
                    this.bian.Visible = false;
                    this.mingcheng.InnerText = setMing(Request["Zone"].ToString());
                }

                // An update parameter hides xin and loads that category into the form; int.Parse
                // throws if the value is not a number.
                if (Request["update"] != null)
                {
                    this.xin.Visible = false;

                    setValue(int.Parse(Request["update"].ToString()));
                }
            }
            else
            {

                // Only a POST whose buttontype field equals the confirm label saves; any other
                // POST renders the page unchanged.
                if (Request.Form["buttontype"] == "确定")
                {
                    if (this.cid == "")
                    {
                        insertValue();
                    }
                    else
                    {
                        updateValue();
                    }
                    
                    // After saving, the browser is sent back to the page that opened the form.
                    Response.Redirect(this.Request.UrlReferrer.AbsoluteUri);
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Maps a zone code to its heading text and stores the code in zone for the save. An
        /// unknown code gives an empty heading but is still stored; the express code also appends a
        /// note row to message.
        /// </summary>
        private string setMing(string name)
        {
            string ming = "";
            if (name == "public")
            {
                ming = "讨论区分类";
            }
            else if (name == "city")
            {
                ming = "城市分类";
            }
            else if (name == "express")
            {
                ming = "快递公司分类";
                message += "<tr>";
                message += "<td  colspan='2'><font style='color:red'>注：此处英文名称，必须按照此处<a href='../WebPage/help.htm' target=_blank>【快递公司代码】</a>标准，对应填写相应英文名称，否则不能进行快递单实时查询位置。如：圆通速递 对应英文名称为：yuantong</font>";
                message += "</td>";
                message += "</tr>";
            }
            else if (name == "partner")
            {
                ming = "商户分类";
            }
            else if (name == "group")
            {
                ming = "项目分类";
            }
            else if (name == "grade")
            {
                ming = "用户等级分类";
            }
            this.zone = name;
            return ming;
        }
        /// <summary>
        /// Loads the category with the given id through an Id= condition; when no row matches, the
        /// fields stay empty and cid and zone keep their request values.
        /// </summary>
        private void setValue(int id)
        {


            foreach (Maticsoft.Model.Category model in category.GetModelList("Id=" + id))
            {
                this.name.Value = model.Name;
                this.ename.Value = model.Ename;
                this.letter.Value = model.Letter;
                // Display is normalised so any stored value other than N shows as Y.
                if (model.Display == "N")
                {
                    this.display.Value = "";
                    this.display.Value = "N";
                }
                else
                {
                    this.display.Value = "";
                    this.display.Value = "Y";
                }

                this.sort_order.Value = model.Sort_order.ToString();

                this.cid = model.Id.ToString();
                this.czone.Value = model.Czone;

                this.zone = model.Zone;
            }


        }

        /// <summary>
        /// Builds a new category from the form. Letter is upper-cased, or N when left blank;
        /// Display is upper-cased as typed; Sort_order must parse as an int or int.Parse throws
        /// before anything is saved.
        /// </summary>
        private void insertValue()
        {

            Maticsoft.Model.Category model = new Maticsoft.Model.Category();

            model.Name = this.name.Value;
            model.Ename = this.ename.Value;

            if (this.letter.Value != string.Empty)
            {
                model.Letter = this.letter.Value.ToUpper();
            }
            else
            {
                model.Letter = "N";
            }

            model.Czone = this.czone.Value;


            model.Zone = this.zone;
            model.Display = this.display.Value.ToUpper();
            model.Sort_order = int.Parse(this.sort_order.Value);

            if (category.Add(model) > 0)
            {
            }

        }
        /// <summary>
        /// Same field mapping as insertValue, but takes Id from cid and updates that row; cid must
        /// hold a number or int.Parse throws.
        /// </summary>
        private void updateValue()
        {
            Maticsoft.Model.Category model = new Maticsoft.Model.Category();
            model.Id = int.Parse(this.cid);
            model.Name = this.name.Value;
            model.Ename = this.ename.Value;

            if (this.letter.Value != string.Empty)
            {
                model.Letter = this.letter.Value.ToUpper();
            }
            else
            {
                model.Letter = "N";
            }

            model.Czone = this.czone.Value;

            model.Zone = this.zone;
            model.Display = this.display.Value.ToUpper();
            model.Sort_order = int.Parse(this.sort_order.Value);
            category.Update(model);
        }
        /// <summary>
        /// One business object serves the load, insert and update paths.
        /// </summary>
        private Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();


        protected HtmlGenericControl bian;

        protected HtmlGenericControl mingcheng;

        protected HtmlInputText name;
        protected HtmlInputText ename;
        protected HtmlInputText display;
        protected HtmlInputText letter;
        protected HtmlInputText sort_order;
        protected HtmlGenericControl xin;
        protected HtmlInputText czone;
    }
}

namespace Maticsoft.Web.UserControls
{
    /// <summary>
    /// Bulletin block: parses the bulletin entries from the system settings and copies the current
    /// city's properties into name/value collections for the markup.
    /// </summary>
    public class blockbulletin : tuanWeb.BaseUserControl
    {
        protected NameValueCollection city = new NameValueCollection();
        protected NameValueCollection bull = new NameValueCollection();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The bulletin is parsed only when system settings exist; otherwise bull stays an
            // empty collection.
            if (ASSystem != null)
            {
                bull = Utils.WebSiteHelper.BulletinJsonToList(ASSystemArr["bulletin"]);
            }
            city = Helper.GetObjectProtery(CurrentCity);

        }
    }
}

namespace Maticsoft.Web.UserControls
{
    /// <summary>
    /// Applies a voucher card to one cart detail line and its order when the form is submitted,
    /// checking the team, the order's owner, earlier use, the card's scope and its time window in
    /// that order.
    /// </summary>
    public class shopcart : tuanWeb.FBasePage
    {
        protected NameValueCollection order = new NameValueCollection();
        protected NameValueCollection system = new NameValueCollection();

        protected NameValueCollection team = new NameValueCollection();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();

        public Maticsoft.Model.orderdetail detailmodel = new Maticsoft.Model.orderdetail();
        public Maticsoft.BLL.Order orderoper = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order morder = new Maticsoft.Model.Order();

        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            system = Helper.GetObjectProtery(ASSystem);
            // The detail comes from detailid, and the team from a second load of the same detail;
            // Convert.ToInt32 turns a missing detailid into 0.
            detailmodel = detailbll.GetModel(Convert.ToInt32(this.Request["detailid"]));
            teammodel = teambll.GetModel(Convert.ToInt32(detailbll.GetModel(Convert.ToInt32(this.Request["detailid"])).Teamid));
            team = Helper.GetObjectProtery(teammodel);
            // Only a submit with the confirm label and both order_id and cardcode present does
            // anything.
            if (Request["submit"] == "确认使用" && Request["order_id"] != null && Request["cardcode"] != null)
            {
                int order_id = Helper.GetInt(Request["order_id"], 0);
                decimal cardMinMoney = Helper.GetDecimal(system["card"], 0);
                string card_id = Helper.GetString(Request.Form["cardcode"], string.Empty);

                // Team.Card acts as both switch and cap: 0 turns vouchers off for the team, a
                // positive value limits the credit taken from a card.
                if (this.teammodel.Card == 0)
                {
                    SetError("该项目不可以使用代金券");
                    Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                    Response.End();
                }
                else
                {
                    morder = orderoper.GetModel(order_id);
                    // The order must exist, belong to the logged-in user and be the order this
                    // detail belongs to; otherwise nothing is changed and no message is set.
                    if (morder != null && AsUser != null && morder.User_id == AsUser.Id && detailmodel.Order_id == morder.Id)
                    {
                        // A detail with a card number and positive credit has already used a
                        // voucher, so one voucher applies per detail line.
                        if (detailmodel.Carno != string.Empty && detailmodel._Credit > 0)
                        {
                            SetError("您已经使用过代金券了");
                            Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                            Response.End();
                        }
                        else
                        {
                            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
                            Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
                            Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
                            cardmodel = cardbll.GetModel(card_id);
                            if (cardmodel == null)
                            {
                                SetError("您输入的代金券不存在");
                                Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                                Response.End();
                            }
                            else if (cardmodel.Partner_id != teammodel.Partner_id && cardmodel.Partner_id > 0)
                            {
                                SetError("您输入的代金券不存在");
                                Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                                Response.End();
                            }
                            else if (cardmodel.Team_id != teammodel.Id && cardmodel.Team_id > 0)
                            {
                                SetError("您输入的代金券不存在");
                                Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                                Response.End();
                            }
                            else if (cardmodel.Begin_time > DateTime.Now || cardmodel.End_time < DateTime.Now)
                            {
                                SetError("您输入的代金券已过期");
                                Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                                Response.End();
                            }
                            else
                            {
                                // A consume value of Y marks a spent card.
                                bool flag = cardmodel.consume != "Y";
                                if (flag)
                                {
                                    //计算代金券减免金额度
                                    int credit = (int)Math.Min(cardmodel.Credit, teammodel.Card);
                                    // The credit is the card value capped by the team's Card
                                    // limit, so a card worth 30 on a team capped at 20 gives 20;
                                    // it is added to the order's existing Card amount, so vouchers
                                    // on several details of one order add up.
                                    morder.Card += credit;
                                    detailmodel.Carno = cardmodel.Id;
                                    detailmodel._Credit = credit;
                                    // Detail, order and card are saved by separate calls in this
                                    // order, and the card is then bound to this team, partner and
                                    // order and marked spent.
                                    detailbll.Update(detailmodel);
                                    orderoper.Update(morder);
                                    cardmodel.Team_id = teammodel.Id;
                                    cardmodel.Partner_id = teammodel.Partner_id;
                                    cardmodel.Order_id = morder.Id;
                                    cardmodel.consume = "Y";
                                    cardbll.Update(cardmodel);
                                    SetSuccess("代金券使用成功");
                                    Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                                    Response.End();
                                }
                                else
                                {
                                    SetError("您输入的代金券已被使用，请输入其他代金券");
                                    Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri);
                                    Response.End();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

namespace Maticsoft.Web.UserControls
{
    /// <summary>
    /// Partner back-office header: builds a three-item menu, marking as current each item whose
    /// path occurs in the request URL, and copies the current partner's properties for the markup.
    /// </summary>
    public class bizhead : tuanWeb.BaseUserControl
    {
        public string headlogo = "";
        protected string menuhtml = string.Empty;

        protected NameValueCollection partner = new NameValueCollection();

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);


            headlogo = ASSystem.headlogo;


            string weburl = Request.Url.AbsoluteUri;
            // A case-sensitive substring test on the full URL, so a request whose path differs in
            // letter case is not marked current.
            if (weburl.IndexOf("/biz/index.aspx") < 0)
                this.menuhtml += "<li><a href=\"/biz/index.aspx\">首页</a></li>";
            else
                this.menuhtml += "<li class=\"current\"><a href=\"/biz/index.aspx\">首页</a></li>";

            if (weburl.IndexOf("/biz/settings.aspx") < 0)
                this.menuhtml += "<li><a href=\"/biz/settings.aspx\">商户资料</a></li>";
            else
                this.menuhtml += "<li class=\"current\"><a href=\"/biz/settings.aspx\">商户资料</a></li>";

            if (weburl.IndexOf("/biz/coupon.aspx") < 0)
                this.menuhtml += "<li><a href=\"/biz/coupon.aspx\">优惠券列表</a></li>";
            else
                this.menuhtml += "<li class=\"current\"><a href=\"/biz/coupon.aspx\">优惠券列表</a></li>";

            partner = Helper.GetObjectProtery(this.CurrentPartner);

        }




    }
}

namespace Maticsoft.Web
{
    /// <summary>
    /// Removes the subscription whose Secret equals the code parameter, then redirects to the home
    /// page with a success message; without a code the page just renders.
    /// </summary>
    public class unsubscribe : tuanWeb.FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string secret = Helper.GetString(Request["code"], string.Empty) ;

            if (secret != string.Empty)
            {
                // The delete is parameterised, and the success message is set whether or not a row
                // matched.
                DbHelperSQL.ExecuteSql("delete from Mailer where Secret=@Secret", new SqlParameter("@Secret", secret));
                SetSuccess("退订成功，您不会收到每日团购信息了");
                Response.Redirect("index.aspx");
                Response.End();
            }


        }
        #region 控件声明

        protected HtmlForm form1;

       


        #endregion 控件声明
    }
}
