using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Model;
using tuanWeb;
using System.Text;
using System.Web.Caching;
namespace tuan.Web.WebPage
{
	/// <summary>
	/// Order statistics page. Every handler rebuilds the same query from the current form values,
	/// so the grid, the summary line and the export always reflect what is on screen.
	/// </summary>
	public class Tongji_tuan_Order : BBasepage
	{
		protected HtmlInputText beginTime;
		protected Button btnDown;
		protected Button Button1;
		protected UserControls_CFooterControl CFooterControl1;
		protected CheckBox checkExpress;
		protected CheckBox checkFromdomain;
		protected CheckBox checkService;
		protected CheckBox checkUser;
		protected DropDownList drCreateTime;
		protected DropDownList drExpress_id;
		protected DropDownList drPayTime;
		protected DropDownList drSeviceWhere;
		protected DropDownList drTimeType;
		protected HtmlInputText endTime;
		protected HtmlForm form1;
		protected GridView GridView1;
		protected HtmlHead Head1;
		protected UserControls_HeaderControl HeaderControl1;
		protected Label msg;
		protected SqlDataSource SqlDataSource1;
		protected tuan.Web.WebPage.UserControls.Tongji_tuan Tongji1;
		protected HtmlInputText userid;

		protected string strTitle = "";
		/// <summary>
		/// Builds the same grouped query as initPage, then sends its result as a spreadsheet
		/// download instead of binding it to the grid.
		/// </summary>
		protected void btnDown_Click(object sender, EventArgs e)
		{
			string checkFromdomain = Request.Form["checkFromdomain"];
			string checkService = Request.Form["checkService"];
			string checkExpress = Request.Form["checkExpress"];
			string paytime = drPayTime.SelectedValue;
			string createTime = drCreateTime.SelectedValue;
			string expressId = drExpress_id.SelectedValue;
			string seviceWhere = drSeviceWhere.SelectedValue;
			string timeType = drTimeType.SelectedValue;
			string udserId = userid.Value;
			string checkUser = Request.Form["checkUser"];

			string strSelect = "";
			string groupBy = "";
			string orderBy = "";
			string strWhere = " where 1=1 ";
			string strExe = "";

			// An unticked checkbox is absent from the posted form and reads as null. This test
			// still holds then, because null never equals "on".
			if (checkUser != "" && checkUser == "on")
			{
				// Buyer grouping adds no strExe text, so with only this box ticked the result has
				// totals and purchase counts but no paid or unpaid order columns.
				strSelect += ", user_id as '用户名', count(id) as '购买次数' ";
				groupBy += ",user_id";
				orderBy += ",user_id desc";
			}

			if (checkService != null && checkService != "" && checkService == "on")
			{
				strSelect += ",service as '付款方式' ";
				strExe += "and isnull(order1.service,'11')=isnull(service,'11') ";
				groupBy += ",service";
				orderBy += ",service desc";
			}
			if (checkExpress != null && checkExpress != "" && checkExpress == "on")
			{
				strSelect += ", Express as '递送方式' ";
				strExe += "and isnull(order1.Express,'11')=isnull(Express,'11') ";
				groupBy += ",Express";
				orderBy += ",Express desc";
			}
			if (paytime != null && paytime != "")
			{
				if (paytime == "year")
				{
					strSelect += ", year(Pay_time) as '支付年' ";
					strExe += "and isnull(year(order1.Pay_time),year(getdate()))=isnull(year(Pay_time),year(getdate()))  ";
					groupBy += ",year(Pay_time)";
					orderBy += ",year(Pay_time) desc";
				}
				if (paytime == "month")
				{
					strSelect += ", year(Pay_time) as '支付年' ";
					strExe += "and isnull(year(order1.Pay_time),year(getdate()))=isnull(year(Pay_time),year(getdate()))  ";
					groupBy += ",year(Pay_time)";
					orderBy += ",year(Pay_time) desc";

					strSelect += ", month(Pay_time) as '支付月' ";
					strExe += "and isnull(month(order1.Pay_time),month(getdate()))=isnull(month(Pay_time),month(getdate()))  ";
					groupBy += ",month(Pay_time)";
					orderBy += ",month(Pay_time) desc";
				}
				if (paytime == "day")
				{
					strSelect += ", year(Pay_time) as '支付年' ";
					strExe += "and isnull(year(order1.Pay_time),year(getdate()))=isnull(year(Pay_time),year(getdate()))  ";
					groupBy += ",year(Pay_time)";
					orderBy += ",year(Pay_time) desc";

					strSelect += ", month(Pay_time) as '支付月' ";
					strExe += "and isnull(month(order1.Pay_time),month(getdate()))=isnull(month(Pay_time),month(getdate()))  ";
					groupBy += ",month(Pay_time)";
					orderBy += ",month(Pay_time) desc";

					strSelect += ", day(Pay_time) as '支付日' ";
					strExe += "and isnull(day(order1.Pay_time),day(getdate()))=isnull(day(Pay_time),day(getdate()))  ";
					groupBy += ",day(Pay_time)";
					orderBy += ",day(Pay_time) desc";
				}

			}
			if (createTime != null && createTime != "")
			{
				if (createTime == "year")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";
				}
				if (createTime == "month")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";

					strSelect += ", month(Create_time) as '下单月' ";
					strExe += "and isnull(month(order1.Create_time),month(getdate()))=isnull(month(Create_time),month(getdate()))  ";
					groupBy += ",month(Create_time)";
					orderBy += ",month(Create_time) desc";
				}
				if (createTime == "day")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";

					strSelect += ", month(Create_time) as '下单月' ";
					strExe += "and isnull(month(order1.Create_time),month(getdate()))=isnull(month(Create_time),month(getdate()))  ";
					groupBy += ",month(Create_time)";
					orderBy += ",month(Create_time) desc";

					strSelect += ", day(Create_time) as '下单日' ";
					strExe += "and isnull(day(order1.Create_time),day(getdate()))=isnull(day(Create_time),day(getdate()))  ";
					groupBy += ",day(Create_time)";
					orderBy += ",day(Create_time) desc";
				}
				if (createTime == "hour")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";

					strSelect += ", month(Create_time) as '下单月' ";
					strExe += "and isnull(month(order1.Create_time),month(getdate()))=isnull(month(Create_time),month(getdate()))  ";
					groupBy += ",month(Create_time)";
					orderBy += ",month(Create_time) desc";

					strSelect += ", day(Create_time) as '下单日' ";
					strExe += "and isnull(day(order1.Create_time),day(getdate()))=isnull(day(Create_time),day(getdate()))  ";
					groupBy += ",day(Create_time)";
					orderBy += ",day(Create_time) desc";

					strSelect += ", datepart(HH,create_time) as '下单时' ";
					strExe += "and isnull(datepart(HH,order1.Create_time),datepart(HH,getdate()))=isnull(datepart(HH,Create_time),datepart(HH,getdate()))  ";
					groupBy += ",datepart(HH,Create_time)";
					orderBy += ",datepart(HH,Create_time) desc";
				}
			}
			if (checkFromdomain != null && checkFromdomain != "" && checkFromdomain == "on")
			{
				strSelect += ",fromdomain as '来源地址' ";
				strExe += "and isnull(order1.fromdomain,'11')=isnull(fromdomain,'11')  ";
				groupBy += ",fromdomain";
				orderBy += ",fromdomain desc";
			}

			if (strSelect.Length > 0)
			{
				// Every fragment starts with a comma, so dropping the first character leaves a
				// valid list. For example, ", a, b" becomes " a, b".
				strSelect = strSelect.Substring(1);
			}
			if (strExe.Length > 0)
			{
				// From here strExe only signals that some grouping other than buyer was chosen,
				// and its text is replaced by order-count columns. Grouped or filtered by payment
				// method, only the paid count is kept; otherwise the unpaid count is added too.
				if (checkService == "on" || seviceWhere != "")
				{
					// With no wildcards in state, patindex returns 1 only when state is exactly
					// 'pay' and 0 otherwise, so the sum counts paid orders. For example, 'pay'
					// gives 1 and 'unpay' gives 0. A null state yields null, which sum skips.
					strExe = "  sum( patindex(state,'pay')) as '付款订单'";
				}
				else
				{
					// The same trick counts orders whose state is exactly 'unpay'.
					strExe = " sum( patindex(state,'pay')) as '付款订单', sum( patindex(state,'unpay'))  as '未付款订单'";
				}
			}

			if (strSelect.Length > 0)
			{
				if (strExe.Length > 0)
				{
					strSelect = "select  " + strSelect + ", sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款', " + strExe + " from [order] ";
				}
				else
				{
					strSelect = "select  " + strSelect + ", sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款'  from [order] ";
				}
			}
			else
			{
				if (strExe.Length > 0)
				{
					strSelect = "select sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款', " + strExe + " from [order] ";
				}
				else
				{
					strSelect = "select sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款'  from [order] ";
				}
			}


			// "1" keeps orders with a positive Express_id. Any other non-empty value keeps zero or
			// negative ones, and rows with a null Express_id match neither.
			if (expressId != null && expressId != "")
			{
				if (expressId == "1")
				{
					strWhere += " and Express_id >0";
				}
				else
				{
					strWhere += " and Express_id <=0";
				}
			}

			string endtime;
			// Either date bound is applied only when the time type is "0" (pay time) or "1" (order
			// time). Any other value ignores both bounds.
			if (beginTime.Value != "")
			{
				// The start date is parsed and written back as text, so a value DateTime.Parse
				// cannot read throws here before any query runs.
				string begintime = DateTime.Parse(beginTime.Value).ToString();
				switch (timeType)
				{
					case "0":
						strWhere += " and Pay_time >='" + begintime + "'";
						break;
					case "1":
						strWhere += " and Create_time >='" + begintime + "'";
						break;
				}
			}
			// The end day is moved forward by one day so orders placed during that day fall inside
			// the range. A chosen day D becomes midnight of D+1, and because of <= an order
			// stamped exactly at that midnight is also included.
			if (endTime.Value != "")
			{
				DateTime p_date = DateTime.Parse(endTime.Value);
				p_date = p_date.AddDays(1);
				endtime = p_date.ToString();
				switch (timeType)
				{
					case "0":
						strWhere += " and Pay_time <='" + endtime + "'";
						break;
					case "1":
						strWhere += " and Create_time <='" + endtime + "'";
						break;
				}
			}

			// "0" selects orders with no payment method, a null Service being mapped to '11' for
			// the comparison. Any other value must match Service exactly.
			if (seviceWhere != null && seviceWhere != "")
			{
				if (seviceWhere == "0")
				{
					strWhere += " and isnull( Service,'11' )='11'";
				}
				else
				{
					strWhere += " and Service='" + seviceWhere.Replace("'", "''") + "'";
				}
			}

			int userIdValue;
			// A buyer id that is not a whole number is ignored, and no buyer filter is applied.
			if (udserId != "" && int.TryParse(udserId, out userIdValue))
			{
				strWhere += " and user_id=" + userIdValue;
			}

			// The where clause must follow "from [order]" and come before group by and order by.
			// This is the fixed clause order SQL Server requires.
			strSelect += strWhere;

			if (groupBy != "")
			{
				groupBy = groupBy.Substring(1);
				strSelect = strSelect + " group by " + groupBy;
			}

			if (orderBy.Length > 0)
			{

				strSelect = strSelect + " order by " + orderBy.Substring(1);
			}
			DataSet ds = DbHelperSQL.Query(strSelect);
			downshuju(ds);
		}

		protected void Button1_Click(object sender, EventArgs e)
		{
			initPage();
		}

		/// <summary>
		/// Writes the result as an HTML table served with an .xls name, which spreadsheet programs
		/// open as a sheet. A null result sets an error and sends the browser back to this page.
		/// </summary>
		private void downshuju(DataSet ds)
		{
			StringBuilder stri = new StringBuilder();
			if (ds == null)
			{
				SetError("-ERR ERR_NO_DATA");
				Response.Redirect("Tongji_tuan_Order.aspx");
				return;
			}
			else
			{
				stri.Append("<html>");
				// The UTF-8 declaration is needed so the Chinese headers and labels are read
				// correctly when the file is opened.
				stri.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
				stri.Append("<body><table border='1'>");
				stri.Append("<tr>");
				stri.Append("<td>ID</td>");
				// The header cells follow a fixed order, independent of the select order. The row
				// cells below are checked in the same order, so each value stays under its own
				// header.
				if (ds.Tables[0].Columns["付款方式"] != null) stri.Append("<td align='left'>付款方式</td>");
				if (ds.Tables[0].Columns["递送方式"] != null) stri.Append("<td align='left'>递送方式</td>");
				if (ds.Tables[0].Columns["支付年"] != null) stri.Append("<td align='left'>支付年</td>");
				if (ds.Tables[0].Columns["支付月"] != null) stri.Append("<td align='left'>支付月</td>");
				if (ds.Tables[0].Columns["支付日"] != null) stri.Append("<td align='left'>支付日</td>");
				if (ds.Tables[0].Columns["下单年"] != null) stri.Append("<td align='left'>下单年</td>");
				if (ds.Tables[0].Columns["下单月"] != null) stri.Append("<td align='left'>下单月</td>");
				if (ds.Tables[0].Columns["下单日"] != null) stri.Append("<td align='left'>下单日</td>");
				if (ds.Tables[0].Columns["下单时"] != null) stri.Append("<td align='left'>下单时</td>");
				if (ds.Tables[0].Columns["来源地址"] != null) stri.Append("<td align='left'>来源地址</td>");
				if (ds.Tables[0].Columns["在线支付费用"] != null) stri.Append("<td align='left'>在线支付费用</td>");
				if (ds.Tables[0].Columns["余额付款"] != null) stri.Append("<td align='left'>余额付款</td>");
				if (ds.Tables[0].Columns["代金券费"] != null) stri.Append("<td align='left'>代金券费</td>");
				if (ds.Tables[0].Columns["快递费"] != null) stri.Append("<td align='left'>快递费</td>");
				if (ds.Tables[0].Columns["总款"] != null) stri.Append("<td align='left'>总款</td>");
				if (ds.Tables[0].Columns["付款订单"] != null) stri.Append("<td align='left'>付款订单</td>");
				if (ds.Tables[0].Columns["未付款订单"] != null) stri.Append("<td align='left'>未付款订单</td>");
				if (ds.Tables[0].Columns["用户名"] != null) stri.Append("<td align='left'>用户名</td>");
				if (ds.Tables[0].Columns["购买次数"] != null) stri.Append("<td align='left'>购买次数</td>");
				stri.Append("</tr>");
				for (int r = 0; r < ds.Tables[0].Rows.Count; r++)
				{
					stri.Append("<tr>");
					// The first column is a running row number starting at 1, not a database id.
					stri.Append("<td>" + (r + 1).ToString() + "</td>");
					if (ds.Tables[0].Columns["付款方式"] != null)
					{
						string ds2 = "";
						string payskind = ds.Tables[0].Rows[r]["付款方式"].ToString();
						// Payment codes are mapped to display names the same way as in
						// GridView1_RowDataBound. Unknown codes and null both show as "未选择", so
						// the two lists must be changed together.
						switch (payskind)
						{
							case "yeepay":
								ds2 = "易宝";
								break;
							case "credit":
								ds2 = "余额付款";
								break;
							case "alipay":
								ds2 = "支付宝";
								break;
							case "tenpay":
								ds2 = "财付通";
								break;
							case "chinabank":
								ds2 = "网银在线";
								break;
							case "cash":
								ds2 = "线下支付";
								break;
							case "chinamobilepay":
								ds2 = "移动支付";
								break;
							default:
								ds2 = "未选择";
								break;
						}
						stri.Append("<td align='left'>" + ds2 + "</td>");
					}
					if (ds.Tables[0].Columns["递送方式"] != null)
					{
						string ds3 = "";
						string payskind = ds.Tables[0].Rows[r]["递送方式"].ToString();
						switch (payskind)
						{
							case "Y":
								ds3 = "快递";
								break;
							case "N":
								ds3 = "优惠卷";
								break;
						}
						stri.Append("<td align='left'>" + ds3 + " </td>");
					}
					if (ds.Tables[0].Columns["支付年"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["支付年"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["支付月"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["支付月"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["支付日"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["支付日"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["下单年"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["下单年"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["下单月"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["下单月"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["下单日"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["下单日"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["下单时"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["下单时"].ToString() + "</td>");
					}
					if (ds.Tables[0].Columns["来源地址"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["来源地址"] + "</td>");
					}
					if (ds.Tables[0].Columns["在线支付费用"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["在线支付费用"] + "</td>");
					}
					if (ds.Tables[0].Columns["余额付款"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["余额付款"] + "</td>");
					}
					if (ds.Tables[0].Columns["代金券费"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["代金券费"] + "</td>");
					}
					if (ds.Tables[0].Columns["快递费"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["快递费"] + "</td>");
					}
					if (ds.Tables[0].Columns["总款"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["总款"] + "</td>");
					}
					if (ds.Tables[0].Columns["付款订单"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["付款订单"] + "</td>");
					}
					if (ds.Tables[0].Columns["未付款订单"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["未付款订单"] + "</td>");
					}
					if (ds.Tables[0].Columns["用户名"] != null)
					{
						string userid = ds.Tables[0].Rows[r]["用户名"].ToString();
						Maticsoft.Model.UserInfo userModel = new Maticsoft.BLL.UserInfo().GetModel(int.Parse(userid));
						if (userModel != null)
						{
							stri.Append("<td align='left'>【" + userid + "】" + HttpUtility.HtmlEncode(userModel.Username) + "</td>");
						}
					}
					if (ds.Tables[0].Columns["购买次数"] != null)
					{
						stri.Append("<td align='left'>" + ds.Tables[0].Rows[r]["购买次数"].ToString() + "</td>");
					}

					stri.Append("</tr>");
				}
				stri.Append("</table></body></html>");
				Response.ClearHeaders();
				Response.Clear();
				Response.Expires = 0;
				Response.Buffer = true;
				Response.AddHeader("Accept-Language", "zh-tw");
				// The file name carries the current day and is URL-encoded as UTF-8 so the header
				// stays ASCII.
				Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("tongji_order_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
				Response.ContentType = "Application/octet-stream";
				Response.Write(stri.ToString());
				// Ending the response here stops the normal page markup from being appended to the
				// downloaded file.
				Response.End();
			}

		}
		/// <summary>
		/// The query is not kept between requests, so it is rebuilt from the posted filters before
		/// the new page is shown.
		/// </summary>
		protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			GridView1.PageIndex = e.NewPageIndex;
			initPage();
		}

		/// <summary>
		/// Replaces raw values with display text: payment and delivery names, unit suffixes and
		/// zero-padded dates.
		/// </summary>
		protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// Cell positions are taken from the DataTable column index. This assumes the grid
				// shows the columns in the same order as the query returns them.
				DataRowView dr = (DataRowView)e.Row.DataItem;
				if (dr.Row.Table.Columns["付款方式"] != null)
				{
					switch (dr["付款方式"].ToString())
					{
						case "yeepay":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "易宝";
							break;
						case "credit":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "余额付款";
							break;
						case "alipay":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "支付宝";
							break;
						case "tenpay":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "财付通";
							break;
						case "chinabank":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "网银在线";
							break;
						case "cash":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "线下支付";
							break;
						case "chinamobilepay":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "移动支付";
							break;
						default:
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款方式")].Text = "未选择";
							break;
					}
				}
				if (dr.Row.Table.Columns["递送方式"] != null)
				{
					switch (dr["递送方式"].ToString())
					{
						case "Y":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("递送方式")].Text = "快递";
							break;
						case "N":
							e.Row.Cells[dr.Row.Table.Columns.IndexOf("递送方式")].Text = "优惠卷";
							break;
					}
				}
				if (dr.Row.Table.Columns["支付年"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("支付年")].Text = dr["支付年"].ToString() + "年";
				}
				if (dr.Row.Table.Columns["支付月"] != null)
				{
					string stt = dr["支付月"].ToString();
					// Single-digit values are zero-padded. For example, month 3 shows as "03月" and
					// hour 7 as "07时".
					if (stt.Length == 1)
					{
						stt = "0" + stt;
					}
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("支付月")].Text = stt + "月";
				}

				if (dr.Row.Table.Columns["支付日"] != null)
				{
					string stt = dr["支付日"].ToString();
					if (stt.Length == 1)
					{
						stt = "0" + stt;
					}
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("支付日")].Text = stt + "日";
				}

				if (dr.Row.Table.Columns["下单年"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("下单年")].Text = dr["下单年"].ToString() + "年";
				}
				if (dr.Row.Table.Columns["下单月"] != null)
				{
					string stt = dr["下单月"].ToString();
					if (stt.Length == 1)
					{
						stt = "0" + stt;
					}

					e.Row.Cells[dr.Row.Table.Columns.IndexOf("下单月")].Text = stt + "月";
				}
				if (dr.Row.Table.Columns["下单日"] != null)
				{
					string stt = dr["下单日"].ToString();
					if (stt.Length == 1)
					{
						stt = "0" + stt;
					}
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("下单日")].Text = stt + "日";
				}
				if (dr.Row.Table.Columns["下单时"] != null)
				{
					string stt = dr["下单时"].ToString();
					if (stt.Length == 1)
					{
						stt = "0" + stt;
					}
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("下单时")].Text = stt + "时";
				}

				if (dr.Row.Table.Columns["在线支付费用"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("在线支付费用")].Text = dr["在线支付费用"].ToString() + "元";
				}
				if (dr.Row.Table.Columns["余额付款"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("余额付款")].Text = dr["余额付款"].ToString() + "元";
				}
				if (dr.Row.Table.Columns["代金券费"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("代金券费")].Text = dr["代金券费"].ToString() + "元";
				}
				if (dr.Row.Table.Columns["快递费"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("快递费")].Text = dr["快递费"].ToString() + "元";
				}
				if (dr.Row.Table.Columns["总款"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("总款")].Text = dr["总款"].ToString() + "元";
				}
				if (dr.Row.Table.Columns["付款订单"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("付款订单")].Text = dr["付款订单"].ToString()+"个";
				}
				if (dr.Row.Table.Columns["未付款订单"] != null)
				{
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("未付款订单")].Text = dr["未付款订单"].ToString()+"个";
				}
				if (dr.Row.Table.Columns["用户名"] != null)
				{
					string userid = dr["用户名"].ToString();
					// int.Parse expects the grouped user_id to be numeric. When the lookup finds
					// no user, the cell keeps the raw id.
					Maticsoft.Model.UserInfo userModel = new Maticsoft.BLL.UserInfo().GetModel(int.Parse(userid));
					if (userModel != null)
					{
						e.Row.Cells[dr.Row.Table.Columns.IndexOf("用户名")].Text = "【" + userid + "】" + HttpUtility.HtmlEncode(userModel.Username);
					}
				}
				if (dr.Row.Table.Columns["购买次数"] != null)
				{
					// The link uses the buyer id column, which is always selected together with
					// the purchase count.
					string userid = dr["用户名"].ToString();
					e.Row.Cells[dr.Row.Table.Columns.IndexOf("购买次数")].Text = "<a class='ajaxlink' href='/ajax/manage.aspx?action=showbuy&id=" + userid + "&pageIndex=1'>" + dr["购买次数"].ToString() + "次</a>";
				}
			}

		}
		/// <summary>
		/// The query is rebuilt, and the direction is then forced to descending to match the "desc"
		/// order built into the query.
		/// </summary>
		protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
		{
			initPage();
			e.SortDirection = SortDirection.Descending;
		}

		/// <summary>
		/// Builds the grouped query, shows overall totals for the same filters in msg, and binds
		/// the grid. Each chosen grouping adds a select column, a group-by term and a descending
		/// order term together, so the three lists stay aligned.
		/// </summary>
		private void initPage()
		{
			initTitle();
			string checkFromdomain = Request.Form["checkFromdomain"];
			string checkService = Request.Form["checkService"];
			string checkExpress = Request.Form["checkExpress"];
			string paytime = drPayTime.SelectedValue;
			string createTime = drCreateTime.SelectedValue;
			string expressId = drExpress_id.SelectedValue;
			string seviceWhere = drSeviceWhere.SelectedValue;
			string timeType = drTimeType.SelectedValue;
			string udserId = userid.Value;
			string checkUser = Request.Form["checkUser"];

			string strSelect = "";
			string strSelectSum = "";
			string groupBy = "";
			string orderBy = "";
			string strWhere = " where 1=1 ";
			string strExe = "";

			if (checkUser != "" && checkUser == "on")
			{
				strSelect += ", user_id as '用户名', count(id) as '购买次数' ";
				groupBy += ",user_id";
				orderBy += ",user_id desc";
			}

			if (checkService != null && checkService != "" && checkService == "on")
			{
				strSelect += ",service as '付款方式' ";
				strExe += "and isnull(order1.service,'11')=isnull(service,'11') ";
				groupBy += ",service";
				orderBy += ",service desc";
			}
			if (checkExpress != null && checkExpress != "" && checkExpress == "on")
			{
				strSelect += ", Express as '递送方式' ";
				strExe += "and isnull(order1.Express,'11')=isnull(Express,'11') ";
				groupBy += ",Express";
				orderBy += ",Express desc";
			}
			if (paytime != null && paytime != "")
			{
				if (paytime == "year")
				{
					strSelect += ", year(Pay_time) as '支付年' ";
					strExe += "and isnull(year(order1.Pay_time),year(getdate()))=isnull(year(Pay_time),year(getdate()))  ";
					groupBy += ",year(Pay_time)";
					orderBy += ",year(Pay_time) desc";
				}
				if (paytime == "month")
				{
					strSelect += ", year(Pay_time) as '支付年' ";
					strExe += "and isnull(year(order1.Pay_time),year(getdate()))=isnull(year(Pay_time),year(getdate()))  ";
					groupBy += ",year(Pay_time)";
					orderBy += ",year(Pay_time) desc";

					strSelect += ", month(Pay_time) as '支付月' ";
					strExe += "and isnull(month(order1.Pay_time),month(getdate()))=isnull(month(Pay_time),month(getdate()))  ";
					groupBy += ",month(Pay_time)";
					orderBy += ",month(Pay_time) desc";
				}
				if (paytime == "day")
				{
					strSelect += ", year(Pay_time) as '支付年' ";
					strExe += "and isnull(year(order1.Pay_time),year(getdate()))=isnull(year(Pay_time),year(getdate()))  ";
					groupBy += ",year(Pay_time)";
					orderBy += ",year(Pay_time) desc";

					strSelect += ", month(Pay_time) as '支付月' ";
					strExe += "and isnull(month(order1.Pay_time),month(getdate()))=isnull(month(Pay_time),month(getdate()))  ";
					groupBy += ",month(Pay_time)";
					orderBy += ",month(Pay_time) desc";

					strSelect += ", day(Pay_time) as '支付日' ";
					strExe += "and isnull(day(order1.Pay_time),day(getdate()))=isnull(day(Pay_time),day(getdate()))  ";
					groupBy += ",day(Pay_time)";
					orderBy += ",day(Pay_time) desc";
				}

			}
			if (createTime != null && createTime != "")
			{
				if (createTime == "year")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";
				}
				if (createTime == "month")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";

					strSelect += ", month(Create_time) as '下单月' ";
					strExe += "and isnull(month(order1.Create_time),month(getdate()))=isnull(month(Create_time),month(getdate()))  ";
					groupBy += ",month(Create_time)";
					orderBy += ",month(Create_time) desc";
				}
				if (createTime == "day")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";

					strSelect += ", month(Create_time) as '下单月' ";
					strExe += "and isnull(month(order1.Create_time),month(getdate()))=isnull(month(Create_time),month(getdate()))  ";
					groupBy += ",month(Create_time)";
					orderBy += ",month(Create_time) desc";

					strSelect += ", day(Create_time) as '下单日' ";
					strExe += "and isnull(day(order1.Create_time),day(getdate()))=isnull(day(Create_time),day(getdate()))  ";
					groupBy += ",day(Create_time)";
					orderBy += ",day(Create_time) desc";
				}
				if (createTime == "hour")
				{
					strSelect += ", year(Create_time) as '下单年' ";
					strExe += "and isnull(year(order1.Create_time),year(getdate()))=isnull(year(Create_time),year(getdate()))  ";
					groupBy += ",year(Create_time)";
					orderBy += ",year(Create_time) desc";

					strSelect += ", month(Create_time) as '下单月' ";
					strExe += "and isnull(month(order1.Create_time),month(getdate()))=isnull(month(Create_time),month(getdate()))  ";
					groupBy += ",month(Create_time)";
					orderBy += ",month(Create_time) desc";

					strSelect += ", day(Create_time) as '下单日' ";
					strExe += "and isnull(day(order1.Create_time),day(getdate()))=isnull(day(Create_time),day(getdate()))  ";
					groupBy += ",day(Create_time)";
					orderBy += ",day(Create_time) desc";

					strSelect += ", datepart(HH,create_time) as '下单时' ";
					strExe += "and isnull(datepart(HH,order1.Create_time),datepart(HH,getdate()))=isnull(datepart(HH,Create_time),datepart(HH,getdate()))  ";
					groupBy += ",datepart(HH,Create_time)";
					orderBy += ",datepart(HH,Create_time) desc";
				}
			}
			if (checkFromdomain != null && checkFromdomain != "" && checkFromdomain == "on")
			{
				strSelect += ",fromdomain as '来源地址' ";
				strExe += "and isnull(order1.fromdomain,'11')=isnull(fromdomain,'11')  ";
				groupBy += ",fromdomain";
				orderBy += ",fromdomain desc";
			}

			if (strSelect.Length > 0)
			{
				strSelect = strSelect.Substring(1);
			}
			if (strExe.Length > 0)
			{
				if (checkService == "on" || seviceWhere != "")
				{
					strExe = "  sum( patindex(state,'pay')) as '付款订单'";
				}
				else
				{
					strExe = " sum( patindex(state,'pay')) as '付款订单', sum( patindex(state,'unpay'))  as '未付款订单'";
				}
			}

			if (strSelect.Length > 0)
			{
				if (strExe.Length > 0)
				{
					strSelect = "select  " + strSelect + ", sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款', " + strExe + " from [order] ";
				}
				else
				{
					strSelect = "select  " + strSelect + ", sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款'  from [order] ";
				}
			}
			else
			{
				if (strExe.Length > 0)
				{
					strSelect = "select sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款',"+strExe+" from [order] ";
				}
				else
				{
					strSelect = "select sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款'  from [order] ";
				}
			}


			if (expressId != null && expressId != "")
			{
				if (expressId == "1")
				{
					strWhere += " and Express_id >0";
				}
				else
				{
					strWhere += " and Express_id <=0";
				}
			}

			string endtime;
			if (beginTime.Value != "")
			{
				string begintime = DateTime.Parse(beginTime.Value).ToString();
				switch (timeType)
				{
					case "0":
						strWhere += " and Pay_time >='" + begintime + "'";
						break;
					case "1":
						strWhere += " and Create_time >='" + begintime + "'";
						break;
				}
			}
			if (endTime.Value != "")
			{
				DateTime p_date = DateTime.Parse(endTime.Value);
				p_date = p_date.AddDays(1);
				endtime = p_date.ToString();
				switch (timeType)
				{
					case "0":
						strWhere += " and Pay_time <='" + endtime + "'";
						break;
					case "1":
						strWhere += " and Create_time <='" + endtime + "'";
						break;
				}
			}

			if (seviceWhere != null && seviceWhere != "")
			{
				if (seviceWhere == "0")
				{
					strWhere += " and isnull( Service,'11' )='11'";
				}
				else
				{
					strWhere += " and Service='" + seviceWhere.Replace("'", "''") + "'";
				}
			}

			int userIdValue;
			if (udserId != "" && int.TryParse(udserId, out userIdValue))
			{
				strWhere += " and user_id=" + userIdValue;
			}

			strSelect += strWhere;

			if (groupBy != "")
			{
				groupBy = groupBy.Substring(1);
				strSelect = strSelect + " group by " + groupBy;
			}

			if (orderBy.Length > 0)
			{

				strSelect = strSelect + " order by " + orderBy.Substring(1);
			}
			// The summary query reuses strWhere but has no group by, so it returns one row of
			// totals across all groups for the same filters.
			strSelectSum = "select  sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款'  from [order] ";

			if (strExe.Length > 0)
			{
				strSelectSum = "select  sum(Money) as '在线支付费用', sum(Credit) as '余额付款', sum(Card) as '代金券费',sum(Fare) as '快递费', sum(Origin) as '总款', " + strExe + "  from [order] ";
			}
			

			DataSet dsSum = DbHelperSQL.Query(strSelectSum + strWhere);

			string ms = "";
			// An aggregate without group by always returns one row. When no orders match, the sums
			// are null and print as empty.
			if (dsSum != null && dsSum.Tables[0].Rows.Count > 0)
			{
				ms = ms + "<font color='green'><strong>【 提示信息 】：</strong>  在线支付费用：" + dsSum.Tables[0].Rows[0]["在线支付费用"] + "; 余额付款: " + dsSum.Tables[0].Rows[0]["余额付款"] + "; 代金券费: " + dsSum.Tables[0].Rows[0]["代金券费"] + "; 快递费: " + dsSum.Tables[0].Rows[0]["快递费"] + "; 总款: " + dsSum.Tables[0].Rows[0]["总款"];
				// The order-count columns exist only when strExe was set, so they are looked up
				// before being printed.
				if(dsSum.Tables[0].Columns["付款订单"] != null)
				{
					ms = ms +"; 付款订单: "+dsSum.Tables[0].Rows[0]["付款订单"];
				}
				if(dsSum.Tables[0].Columns["未付款订单"] != null)
				{
					ms = ms +"; 未付款订单: "+dsSum.Tables[0].Rows[0]["未付款订单"];
				}
				ms = ms + "</font>";
				msg.Text = ms;
			}

			SqlDataSource1.SelectCommand = strSelect;
			// The data source connects through the ConnectionString application setting.
			SqlDataSource1.ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];
			GridView1.DataSourceID = "SqlDataSource1";
			// Sorting support is declared on the select arguments before the grid binds, since the
			// grid is sortable.
			DataSourceSelectArguments args = new DataSourceSelectArguments();
			args.AddSupportedCapabilities(DataSourceCapabilities.Sort);
			SqlDataSource1.Select(args);
			GridView1.DataBind();
		}

		/// <summary>
		/// Builds the link bar to the four statistics pages and keeps it in strTitle for the page
		/// to render.
		/// </summary>
		private void initTitle()
		{
			StringBuilder stri = new StringBuilder();
			string page = Request.Url.ToString();
			stri.Append("<table >");
			stri.Append("<tr>");
			stri.Append("<td height=\"40px\" width=\"\">");
			if (page.Contains("Tongji_tuan_User.aspx"))
			{
				stri.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_user.aspx\"><font color=\"black\"><strong><h2>用户注册统计</h2></strong></font></a></td>");
			}
			else
			{
				stri.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_user.aspx\"><font color=\"black\"><strong><h2>用户注册统计</h2></strong></font></a></td>");
			}
			stri.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_UserOrder.aspx\"><font color=\"black\"><strong><h2>用户订单统计</h2></strong></font></a></td>");
			stri.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_Order.aspx\"><font color=\"black\"><strong><h2>订单统计</h2></strong></font></a></td>");
			stri.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_Team.aspx\"><font color=\"black\"><strong><h2>项目统计</h2></strong></font></a></td>");
			stri.Append("</td>");
			stri.Append("</tr>");
			stri.Append("</table>");

			strTitle = stri.ToString();
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// On the first visit both date boxes default to today, so the first view covers
			// today's orders when the time type is "0" or "1".
			if (!this.Page.IsPostBack)
			{
				beginTime.Value = System.DateTime.Now.ToShortDateString();
				endTime.Value = System.DateTime.Now.ToShortDateString();
				initPage();
			}
		}

	}
}
