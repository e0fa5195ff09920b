namespace tuan.Web.WebPage
{
    using System;
    using System.Data;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using tuanWeb;
    using System.Text;
    using System.Data.SqlClient;
    using Maticsoft.BLL;
    using Maticsoft.DBUtility;
    using Utils;

    /// <summary>
    /// Per-project order statistics. They can additionally be grouped by city, payment service and
    /// pay year, month or day, and are shown in a grid or downloaded as a spreadsheet.
    /// </summary>
    public class Tongji_tuan_Team : tuanWeb.BBasepage
    {
        protected HtmlInputText beginTime;
        protected Button btnDown;
        protected Button Button1;
        protected UserControls_CFooterControl CFooterControl1;
        protected CheckBox checkCity;
        protected CheckBox checkService;
        protected DropDownList drPayTime;
        protected DropDownList drSeviceWhere;
        protected DropDownList drState;
        protected HtmlInputText endTime;
        protected HtmlForm form1;
        protected GridView GridView1;
        protected HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Label msg;
        protected SqlDataSource SqlDataSource1;
        protected HtmlInputText teamid;
        protected tuan.Web.WebPage.UserControls.Tongji_tuan Tongji1;

        /// <summary>
        /// Navigation markup built by initTitle for the page template.
        /// </summary>
        protected string strTitle = "";
        /// <summary>
        /// Builds the same query as initPage and sends the result as a file download. The two
        /// copies must be kept in step.
        /// </summary>
        protected void btnDown_Click(object sender, EventArgs e)
        {
            // The checkboxes are read from the raw form. A checked box posts "on", and an
            // unchecked one posts nothing (null).
            string checkCity = Request.Form["checkCity"];
            string checkService = Request.Form["checkService"];
            string payTime = drPayTime.SelectedValue;
            string state = drState.SelectedValue;
            string seviceWhere=drSeviceWhere.SelectedValue;

            string time = "";
            string groupTime = "";
            string orderByTime = "";
            string where = " where 1=1 ";
            // Each optional grouping adds to three lists in parallel: the select column with the
            // alias that the renderers look up, the group by expression, and the order by
            // expression. Every fragment starts with a comma.
            if (!string.IsNullOrEmpty(checkCity) && checkCity != ""&&checkCity=="on")
            {
                time += ",order_City_id as '城市' ";
                groupTime += ",order_City_id";
                orderByTime += ",order_City_id desc";
            }
            if (!string.IsNullOrEmpty(checkService) && checkService != "" && checkService == "on")
            {
                time += ",order_service as '付款方式' ";
                groupTime += ",order_service";
                orderByTime += ",order_service desc";
            }
            if (!string.IsNullOrEmpty(payTime) && payTime != "")
            {
                if (payTime == "year")
                {
                    time += ", year(order_Pay_time) as '支付年' ";
                    groupTime += ",year(order_Pay_time)";
                    orderByTime += ",year(order_Pay_time) desc";
                }
                // Month also groups by year, so the same month in different years is not merged.
                // Day adds both year and month for the same reason.
                if (payTime == "month")
                {
                    time += ", year(order_Pay_time) as '支付年' ";
                    groupTime += ",year(order_Pay_time)";
                    orderByTime += ",year(order_Pay_time) desc";

                    time += ", month(order_Pay_time) as '支付月' ";
                    groupTime += ",month(order_Pay_time)";
                    orderByTime += ",month(order_Pay_time) desc";
                }
                if (payTime == "day")
                {
                    time += ", year(order_Pay_time) as '支付年' ";
                    groupTime += ",year(order_Pay_time)";
                    orderByTime += ",year(order_Pay_time) desc";

                    time += ", month(order_Pay_time) as '支付月' ";
                    groupTime += ",month(order_Pay_time)";
                    orderByTime += ",month(order_Pay_time) desc";

                    time += ", day(order_Pay_time) as '支付日' ";
                    groupTime += ",day(order_Pay_time)";
                    orderByTime += ",day(order_Pay_time) desc";
                }
            }
            string sql = "";
            if (time.Length > 0)
            {
                // Drops the leading comma of the first fragment. For example, ",order_City_id as
                // '城市' " becomes "order_City_id as '城市' ".
                time = time.Substring(1);
                // Orders are left-joined to pay and to orderdetail, so an order with several
                // detail rows yields one row per detail. Without a detail row, teamnum falls back
                // to the order quantity and teamid and teamprice to the order's own values.
                // Receipts are the sum of teamnum*teamprice, plus fare, minus card.
                sql = "select " + time + ", teamid as '项目',isnull(sum(teamtotal),0)+ sum( order_fare)-sum(order_card) as [项目收款], sum(teamnum) as '购买数量',sum( order_fare) as '快递费' from( select order_user_id,order_id,teamid,order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,teamnum, teamnum*teamprice as teamtotal from  (select order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,(order_team_id+isnull(orderdetail_teamid,0)) as teamid,isnull(orderdetail_num,order_quantity) as teamnum,(order_price+isnull(orderdetail_teamprice,0)) as teamprice, order_user_id,order_id from (select * from (select order_pay.*,num as orderdetail_num,teamprice as orderdetail_teamprice,teamid as orderdetail_teamid from (select [order].id as order_id,user_id as order_user_id, team_id as  order_team_id,admin_id as order_admin_id,state as order_state,quantity as order_quantity,City_id as order_city_id, express as order_express,express_id as order_express_id,[order].money as  order_money,origin as order_origin,credit as order_credit,card as order_card,fare as order_fare,[order].[service] as order_service,[order].create_time as order_create_time,pay_time as order_pay_time,fromdomain  as order_formdomain,bank as pay_bank,price as order_price from [order] left join pay on([order].id=pay.order_id))order_pay left join orderdetail on(order_pay.order_id=orderdetail.order_id))  order_pay_orderdetail) t)tt)ttt";
            }
            else
            {
                sql = "select teamid as '项目',isnull(sum(teamtotal),0)+ sum( order_fare)-sum(order_card) as [项目收款], sum(teamnum) as '购买数量',sum( order_fare) as '快递费' from( select order_user_id,order_id,teamid,order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,teamnum, teamnum*teamprice as teamtotal from  (select order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,(order_team_id+isnull(orderdetail_teamid,0)) as teamid,isnull(orderdetail_num,order_quantity) as teamnum,(order_price+isnull(orderdetail_teamprice,0)) as teamprice, order_user_id,order_id from (select * from (select order_pay.*,num as orderdetail_num,teamprice as orderdetail_teamprice,teamid as orderdetail_teamid from (select [order].id as order_id,user_id as order_user_id, team_id as  order_team_id,admin_id as order_admin_id,state as order_state,quantity as order_quantity,City_id as order_city_id, express as order_express,express_id as order_express_id,[order].money as  order_money,origin as order_origin,credit as order_credit,card as order_card,fare as order_fare,[order].[service] as order_service,[order].create_time as order_create_time,pay_time as order_pay_time,fromdomain  as order_formdomain,bank as pay_bank,price as order_price from [order] left join pay on([order].id=pay.order_id))order_pay left join orderdetail on(order_pay.order_id=orderdetail.order_id))  order_pay_orderdetail) t)tt)ttt";
            }

            // "1" selects paid orders. Any other non-empty value selects unpaid ones.
            if (!string.IsNullOrEmpty(state) && state != "")
            {
                if (state == "1")
                {
                    where += " and order_state ='pay'";
                }
                else
                {
                    where += " and order_state ='unpay'";
                }
            }

            // Any date bound also restricts the results to paid orders, because both bounds
            // compare against the pay time.
            if (beginTime.Value != "" || endTime.Value != "")
            {
                where += " and order_state='pay'";
            }


            // The begin value is compared as a string, with single quotes doubled.
            if (beginTime.Value != "")
            {
                where = where + " and order_Pay_time >='" + beginTime.Value.Replace("'", "''") + "'";
            }
            if (endTime.Value != "")
            {
                // A value that does not parse throws here, and nothing in this method catches the
                // exception.
                DateTime endTimeTemp = DateTime.Parse(endTime.Value);
                // The upper bound is exclusive at the day after the end date, so the whole end day
                // is included. The bound string uses the current culture's default format.
                endTimeTemp = endTimeTemp.AddDays(1);
                string tempEndTime = endTimeTemp.ToString();

                where = where + " and order_Pay_time <'" + tempEndTime + "'";
            }
            if (!string.IsNullOrEmpty(seviceWhere) && seviceWhere != "")
            {
                // "0" matches orders whose service is null (or the literal '11'). Any other value
                // must match the service exactly.
                if (seviceWhere == "0")
                {
                    where += " and isnull( order_Service,'11' )='11'";
                }
                else
                {
                    where += " and order_Service='" + seviceWhere.Replace("'", "''") + "'";
                }
            }
            // The project filter applies only when the input parses as an integer. Anything else
            // is ignored without a message.
            if (Request.Form["teamid"] != null && Request.Form["teamid"].ToString() != "")
            {
                string titleSearch = Request.Form["teamid"].ToString();
                int teamIdValue;
                if (int.TryParse(titleSearch, out teamIdValue))
                {
                    where += string.Format(" and teamid={0} ", teamIdValue);
                }

            }
            // Grouping always starts with teamid. The extra group by fragments keep their leading
            // commas, so they chain after it.
            sql = sql + where + " group by teamid  ";

            if (groupTime != "")
            {
                sql += groupTime;
            }
            // Without an extra grouping there is no order by, and the row order is whatever the
            // database returns.
            if (orderByTime.Length > 0)
            {
                sql = sql + " order by " + orderByTime.Substring(1);
            }

            DataSet ds = DbHelperSQL.Query(sql);

            downshuju(ds);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            initPage();

        }
        /// <summary>
        /// Writes the data set as an HTML table under an .xls file name. The header cells and the
        /// data cells must be appended in the same conditional order.
        /// </summary>
        private void downshuju(DataSet ds)
        {
            StringBuilder str = new StringBuilder();
            // A null data set shows an error and redirects back to this page instead of sending a
            // file.
            if (ds == null)
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("Tongji_tuan_Team.aspx");
                return;
            }


            str.Append("<html>");
            str.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
            str.Append("<body><table border='1'>");
            //----设置表头----
            str.Append("<tr>");

            str.Append("<td>ID</td>");
            if (ds.Tables[0].Columns["项目"] != null)
            {
                str.Append("<td align='left'>项目</td>");
            }
            if (ds.Tables[0].Columns["付款方式"] != null)
            {
                str.Append("<td align='left'>付款方式</td>");
            }
            if (ds.Tables[0].Columns["城市"] != null)
            {
                str.Append("<td align='left'>城市</td>");
            }
            if (ds.Tables[0].Columns["支付年"] != null)
            {
                str.Append("<td align='left'>支付年</td>");
            }
            if (ds.Tables[0].Columns["支付月"] != null)
            {
                str.Append("<td align='left'>支付月</td>");
            }
            if (ds.Tables[0].Columns["支付日"] != null)
            {
                str.Append("<td align='left'>支付日</td>");
            }
            if (ds.Tables[0].Columns["项目收款"] != null)
            {
                str.Append("<td align='left'>项目收款</td>");
            }
            if (ds.Tables[0].Columns["购买数量"] != null)
            {
                str.Append("<td align='left'>购买数量</td>");
            }

            str.Append("</tr>");
            //----显示数据----
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                str.Append("<tr>");
                // This column is a 1-based row counter, not a database Id.
                str.Append("<td>" + (i + 1).ToString() + "</td>");
                if (ds.Tables[0].Columns["项目"] != null)
                {
                    Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
                    // int.Parse throws if the project value is empty.
                    var team = teamBll.GetModel(int.Parse(ds.Tables[0].Rows[i]["项目"].ToString()));
                    if (team != null)
                    {
                        str.Append("<td>[" + ds.Tables[0].Rows[i]["项目"].ToString() + "]" + team.Title + "</td>");
                    }
                    else
                    {
                        str.Append("<td>项目" + ds.Tables[0].Rows[i]["项目"].ToString() + "不存在</td>");
                    }

                }
                if (ds.Tables[0].Columns["付款方式"] != null)
                {
                    string strTemp = "";
                    // Maps service codes to display names. Unknown codes and null both show 未选择.
                    // Keep this mapping in step with the one in GridView1_RowDataBound.
                    switch (ds.Tables[0].Rows[i]["付款方式"].ToString())
                    {
                        case "yeepay":
                            strTemp = "易宝";
                            break;
                        case "credit":
                            strTemp = "余额付款";
                            break;
                        case "alipay":
                            strTemp = "支付宝";
                            break;
                        case "tenpay":
                            strTemp = "财付通";
                            break;
                        case "chinabank":
                            strTemp = "网银在线";
                            break;
                        case "chinamobilepay":
                            strTemp = "移动支付";
                            break;
                        case "cash":
                            strTemp = "线下支付";
                            break;
                        default: strTemp = "未选择";
                            break;
                    }
                    str.Append("<td align='left'>" + strTemp + "</td>");
                }
                if (ds.Tables[0].Columns["城市"] != null)
                {
                    string strTemp = "";
                    string tempCity = ds.Tables[0].Rows[i]["城市"].ToString();
                    // City 0 is labelled 全部城市, but a category found for that Id overrides the
                    // label. An empty city value makes int.Parse throw.
                    if (tempCity == "0")
                    {
                        strTemp = "全部城市";
                    }
                    Maticsoft.BLL.Category cat = new Maticsoft.BLL.Category();
                    var tempc = cat.GetModel(int.Parse(tempCity));
                    if (tempc != null)
                    {
                        strTemp = tempc.Name;
                    }
                    str.Append("<td align='left'>" + strTemp + " </td>");
                }
                if (ds.Tables[0].Columns["支付年"] != null)
                {
                    str.Append("<td align='left'>" + ds.Tables[0].Rows[i]["支付年"] + "</td>");
                }
                if (ds.Tables[0].Columns["支付月"] != null)
                {
                    str.Append("<td align='left'>" + ds.Tables[0].Rows[i]["支付月"] + "</td>");
                }
                if (ds.Tables[0].Columns["支付日"] != null)
                {
                    str.Append("<td align='left'>" + ds.Tables[0].Rows[i]["支付日"] + "</td>");
                }
                if (ds.Tables[0].Columns["项目收款"] != null)
                {
                    str.Append("<td align='left'>" + ds.Tables[0].Rows[i]["项目收款"] + "</td>");
                }
                if (ds.Tables[0].Columns["购买数量"] != null)
                {
                    str.Append("<td align='left'>" + ds.Tables[0].Rows[i]["购买数量"] + "</td>");
                }

                str.Append("</tr>");

            }
            str.Append("</table></body></html>");
            // Existing headers and buffered output are cleared so that the response contains only
            // the table. Response.End stops the rest of the page from rendering.
            Response.ClearHeaders();
            Response.Clear();
            Response.Expires = 0;
            Response.Buffer = true;
            Response.AddHeader("Accept-Language", "zh-tw");
            // The file name is URL-encoded as UTF-8 and carries the current date.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("tongji_team_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", global::System.Text.Encoding.UTF8) + "");
            Response.ContentType = "Application/octet-stream";
            Response.Write(str.ToString());
            Response.End();
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid is not kept between requests, so each page change rebuilds the query from
            // the current form values.
            GridView1.PageIndex = e.NewPageIndex;
            initPage();
        }
        /// <summary>
        /// Replaces raw values with display text. Each cell is found by its data column's position,
        /// so the grid columns must stay in the same order as the query columns.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }

            DataRowView drv = (DataRowView)e.Row.DataItem;
            if (drv.Row.Table.Columns["付款方式"] != null)
            {
                switch (drv["付款方式"].ToString())
                {
                    case "yeepay":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "易宝";
                        break;
                    case "credit":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "余额付款";
                        break;
                    case "alipay":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "支付宝";
                        break;
                    case "tenpay":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "财付通";
                        break;
                    case "chinamobilepay":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "移动支付";
                        break;
                    case "chinabank":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "网银在线";
                        break;
                    case "cash":
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "线下支付";
                        break;
                    default:
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("付款方式")].Text = "未选择";
                        break;
                }
            }
            if (drv.Row.Table.Columns["城市"] != null)
            {
                string tempCity = drv["城市"].ToString();
                if (tempCity == "0")
                {
                    e.Row.Cells[drv.Row.Table.Columns.IndexOf("城市")].Text = "全部城市";
                }
                Maticsoft.BLL.Category cat = new Maticsoft.BLL.Category();
                // int.Parse throws if the city value is empty.
                var tempc = cat.GetModel(int.Parse(tempCity));
                if (tempc != null)
                {
                    e.Row.Cells[drv.Row.Table.Columns.IndexOf("城市")].Text = tempc.Name;
                }
            }

            if (drv.Row.Table.Columns["项目"] != null)
            {
                string strTemp1 = drv["项目"].ToString();
                Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
                var team = teamBll.GetModel(int.Parse(drv["项目"].ToString()));
                if (team != null)
                {
                    // Markup is stripped from the title, and titles longer than 40 characters are
                    // cut to 40 and followed by "...".
                    string temp = Helper.NoHTML(team.Title);
                    if (temp.Length > 40)
                    {
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("项目")].Text ="【项目"+ drv["项目"].ToString() + "】:"+ temp.Substring(0, 40) + "...";

                    }
                    else
                    {
                        e.Row.Cells[drv.Row.Table.Columns.IndexOf("项目")].Text = "【项目" + drv["项目"].ToString() + "】:" + temp;
                    }
                }
                else
                {
                    e.Row.Cells[drv.Row.Table.Columns.IndexOf("项目")].Text = "【项目" + drv["项目"].ToString() + "】：不存在";
                }
            }

            if (drv.Row.Table.Columns["支付年"] != null)
            {
                e.Row.Cells[drv.Row.Table.Columns.IndexOf("支付年")].Text = drv["支付年"].ToString() + "年";
            }
            if (drv.Row.Table.Columns["支付月"] != null)
            {
                String month = drv["支付月"].ToString();
                // Single-digit months are zero-padded, so 3 shows as "03月". Days are padded the
                // same way below.
                if (month.Length == 1)
                {
                    month = "0" + month;
                }
                e.Row.Cells[drv.Row.Table.Columns.IndexOf("支付月")].Text = month + "月";
            }
            if (drv.Row.Table.Columns["支付日"] != null)
            {
                String day = drv["支付日"].ToString();
                if (day.Length == 1)
                {
                    day = "0" + day;
                }
                e.Row.Cells[drv.Row.Table.Columns.IndexOf("支付日")].Text = day + "日";
            }
            if (drv.Row.Table.Columns["购买数量"] != null)
            {
                e.Row.Cells[drv.Row.Table.Columns.IndexOf("购买数量")].Text = drv["购买数量"].ToString() + "个";
            }

            if (drv.Row.Table.Columns["订单数量"] != null)
            {
                e.Row.Cells[drv.Row.Table.Columns.IndexOf("订单数量")].Text = drv["订单数量"].ToString() + "个";
            }
            if (drv.Row.Table.Columns["快递费"] != null)
            {
                e.Row.Cells[drv.Row.Table.Columns.IndexOf("快递费")].Text = drv["快递费"].ToString() + "元";
            }
        }
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {

            initPage();
            e.SortDirection = SortDirection.Descending;
        }
        /// <summary>
        /// Rebuilds the query from the current controls, shows the overall totals in msg, and binds
        /// the grid.
        /// </summary>
        private void initPage()
        {
            initTitle();
            string checkCity = Request.Form["checkCity"];
            string checkService = Request.Form["checkService"];
            string payTime = drPayTime.SelectedValue;
            string state = drState.SelectedValue;
            string seviceWhere = drSeviceWhere.SelectedValue;

            string time = "";
            string groupTime = "";
            string orderByTime = "";
            string where = " where 1=1 ";

            if (!string.IsNullOrEmpty(checkCity) && checkCity != "" && checkCity == "on")
            {
                time += ",order_City_id as '城市' ";
                groupTime += ",order_City_id";
                orderByTime += ",order_City_id desc";
            }
            if (!string.IsNullOrEmpty(checkService) && checkService != "" && checkService == "on")
            {
                time += ",order_service as '付款方式' ";
                groupTime += ",order_service";
                orderByTime += ",order_service desc";
            }
            if (!string.IsNullOrEmpty(payTime) && payTime != "")
            {
                if (payTime == "year")
                {
                    time += ", year(order_Pay_time) as '支付年' ";
                    groupTime += ",year(order_Pay_time)";
                    orderByTime += ",year(order_Pay_time) desc";
                }
                if (payTime == "month")
                {
                    time += ", year(order_Pay_time) as '支付年' ";
                    groupTime += ",year(order_Pay_time)";
                    orderByTime += ",year(order_Pay_time) desc";

                    time += ", month(order_Pay_time) as '支付月' ";
                    groupTime += ",month(order_Pay_time)";
                    orderByTime += ",month(order_Pay_time) desc";
                }
                if (payTime == "day")
                {
                    time += ", year(order_Pay_time) as '支付年' ";
                    groupTime += ",year(order_Pay_time)";
                    orderByTime += ",year(order_Pay_time) desc";

                    time += ", month(order_Pay_time) as '支付月' ";
                    groupTime += ",month(order_Pay_time)";
                    orderByTime += ",month(order_Pay_time) desc";

                    time += ", day(order_Pay_time) as '支付日' ";
                    groupTime += ",day(order_Pay_time)";
                    orderByTime += ",day(order_Pay_time) desc";
                }
            }
            string sql = "";
            if (time.Length > 0)
            {
                time = time.Substring(1);
                sql = "select " + time + ", teamid as '项目',isnull(sum(teamtotal),0)+ sum( order_fare)-sum(order_card) as [项目收款], sum(teamnum) as '购买数量',sum( order_fare) as '快递费' from( select order_user_id,order_id,teamid,order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,teamnum, teamnum*teamprice as teamtotal from  (select order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,(order_team_id+isnull(orderdetail_teamid,0)) as teamid,isnull(orderdetail_num,order_quantity) as teamnum,(order_price+isnull(orderdetail_teamprice,0)) as teamprice, order_user_id,order_id from (select * from (select order_pay.*,num as orderdetail_num,teamprice as orderdetail_teamprice,teamid as orderdetail_teamid from (select [order].id as order_id,user_id as order_user_id, team_id as  order_team_id,admin_id as order_admin_id,state as order_state,quantity as order_quantity,City_id as order_city_id, express as order_express,express_id as order_express_id,[order].money as  order_money,origin as order_origin,credit as order_credit,card as order_card,fare as order_fare,[order].[service] as order_service,[order].create_time as order_create_time,pay_time as order_pay_time,fromdomain  as order_formdomain,bank as pay_bank,price as order_price from [order] left join pay on([order].id=pay.order_id))order_pay left join orderdetail on(order_pay.order_id=orderdetail.order_id))  order_pay_orderdetail) t)tt)ttt";
            }
            else
            {
                sql = "select teamid as '项目',isnull(sum(teamtotal),0)+ sum( order_fare)-sum(order_card) as [项目收款], sum(teamnum) as '购买数量',sum( order_fare) as '快递费' from( select order_user_id,order_id,teamid,order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,teamnum, teamnum*teamprice as teamtotal from  (select order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,(order_team_id+isnull(orderdetail_teamid,0)) as teamid,isnull(orderdetail_num,order_quantity) as teamnum,(order_price+isnull(orderdetail_teamprice,0)) as teamprice, order_user_id,order_id from (select * from (select order_pay.*,num as orderdetail_num,teamprice as orderdetail_teamprice,teamid as orderdetail_teamid from (select [order].id as order_id,user_id as order_user_id, team_id as  order_team_id,admin_id as order_admin_id,state as order_state,quantity as order_quantity,City_id as order_city_id, express as order_express,express_id as order_express_id,[order].money as  order_money,origin as order_origin,credit as order_credit,card as order_card,fare as order_fare,[order].[service] as order_service,[order].create_time as order_create_time,pay_time as order_pay_time,fromdomain  as order_formdomain,bank as pay_bank,price as order_price from [order] left join pay on([order].id=pay.order_id))order_pay left join orderdetail on(order_pay.order_id=orderdetail.order_id))  order_pay_orderdetail) t)tt)ttt";
            }

            if (!string.IsNullOrEmpty(state) && state != "")
            {
                if (state == "1")
                {
                    where += " and order_state ='pay'";
                }
                else
                {
                    where += " and order_state ='unpay'";
                }
            }

            if (beginTime.Value != "" || endTime.Value != "")
            {
                where += " and order_state='pay'";
            }


            if (beginTime.Value != "")
            {
                where = where + " and order_Pay_time >='" + beginTime.Value.Replace("'", "''") + "'";
            }
            if (endTime.Value != "")
            {
                DateTime endTimeTemp = DateTime.Parse(endTime.Value);
                endTimeTemp = endTimeTemp.AddDays(1);
                string tempEndTime = endTimeTemp.ToString();

                where = where + " and order_Pay_time <'" + tempEndTime + "'";
            }
            if (!string.IsNullOrEmpty(seviceWhere) && seviceWhere != "")
            {
                if (seviceWhere == "0")
                {
                    where += " and isnull( order_Service,'11' )='11'";
                }
                else
                {
                    where += " and order_Service='" + seviceWhere.Replace("'", "''") + "'";
                }
            }
            if (Request.Form["teamid"] != null && Request.Form["teamid"].ToString() != "")
            {
                string titleSearch = Request.Form["teamid"].ToString();
                int teamIdValue;
                if (int.TryParse(titleSearch, out teamIdValue))
                {
                    where += string.Format(" and teamid={0} ", teamIdValue);
                }

            }
            sql = sql + where + " group by teamid  ";

            if (groupTime != "")
            {
                sql += groupTime;
            }
            if (orderByTime.Length > 0)
            {
                sql = sql + " order by " + orderByTime.Substring(1);
            }

            // The totals use the same filter but no grouping, so they always return exactly one
            // row. When no orders match, the fare and quantity sums are empty, and receipts show
            // empty too because only the teamtotal sum is wrapped in isnull.
            DataSet ds1 = DbHelperSQL.Query("select isnull(sum(teamtotal),0)+ sum( order_fare)-sum(order_card) as [项目收款], sum(teamnum) as '购买数量', sum( order_fare) as '快递费' from( select order_user_id,order_id,teamid,order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,teamnum, teamnum*teamprice as teamtotal from  (select order_admin_id,order_state,order_quantity, order_city_id,order_service,order_express,order_express_id,order_money,order_origin,order_credit,order_card,order_fare,order_create_time,order_pay_time,order_formdomain,pay_bank,(order_team_id+isnull(orderdetail_teamid,0)) as teamid,isnull(orderdetail_num,order_quantity) as teamnum,(order_price+isnull(orderdetail_teamprice,0)) as teamprice, order_user_id,order_id from (select * from (select order_pay.*,num as orderdetail_num,teamprice as orderdetail_teamprice,teamid as orderdetail_teamid from (select [order].id as order_id,user_id as order_user_id, team_id as  order_team_id,admin_id as order_admin_id,state as order_state,quantity as order_quantity,City_id as order_city_id, express as order_express,express_id as order_express_id,[order].money as  order_money,origin as order_origin,credit as order_credit,card as order_card,fare as order_fare,[order].[service] as order_service,[order].create_time as order_create_time,pay_time as order_pay_time,fromdomain  as order_formdomain,bank as pay_bank,price as order_price from [order] left join pay on([order].id=pay.order_id))order_pay left join orderdetail on(order_pay.order_id=orderdetail.order_id))  order_pay_orderdetail) t)tt)ttt" + where);

            if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
            {
                msg.Text = "<font color='green'><strong>【 提示信息 】：</strong> 快递费：" + ds1.Tables[0].Rows[0]["快递费"] + ";  购买数量：" + ds1.Tables[0].Rows[0]["购买数量"] + "; 项目收款: " + ds1.Tables[0].Rows[0]["项目收款"] + "</font>";
            }

            // The command is replaced on every call. The data source keeps no query of its own
            // between requests.
            SqlDataSource1.SelectCommand = sql;
            SqlDataSource1.ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];

            GridView1.DataSourceID = "SqlDataSource1";
            DataSourceSelectArguments arguments = new DataSourceSelectArguments();
            arguments.AddSupportedCapabilities(DataSourceCapabilities.Sort);
            SqlDataSource1.Select(arguments);
            GridView1.DataBind();
        }


        private void initTitle()
        {
            StringBuilder sb = new StringBuilder();
            string url = Request.Url.ToString();
            sb.Append("<table >");

            sb.Append("<tr>");
            sb.Append("<td height=\"40px\" width=\"\">");
            // Both branches append the same cell.
            if (url.Contains("Tongji_tuan_User.aspx"))
            {
                sb.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_user.aspx\"><font color=\"black\"><strong><h2>用户注册统计</h2></strong></font></a></td>");
            }
            else
            {
                sb.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_user.aspx\"><font color=\"black\"><strong><h2>用户注册统计</h2></strong></font></a></td>");
            }


            sb.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_UserOrder.aspx\"><font color=\"black\"><strong><h2>用户订单统计</h2></strong></font></a></td>");
            sb.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_Order.aspx\"><font color=\"black\"><strong><h2>订单统计</h2></strong></font></a></td>");
            sb.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_Team.aspx\"><font color=\"black\"><strong><h2>项目统计</h2></strong></font></a></td>");
            sb.Append("</td>");

            sb.Append("</tr>");
            sb.Append("</table>");
            strTitle = sb.ToString();
        }
        /// <summary>
        /// On the first request both dates default to today. Through the date rule this also limits
        /// the first view to orders paid today.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                beginTime.Value = DateTime.Now.ToShortDateString();
                endTime.Value = DateTime.Now.ToShortDateString();
                initPage();
            }
        }
    }
}
