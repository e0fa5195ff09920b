using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using System.Text;
using Utils;

namespace tuan.Web.WebPage
{
    /// <summary>
    /// 用户注册统计
    /// </summary>
    public class Tongji_tuan_User : tuanWeb.SystemBBasePage
    {
        protected HtmlInputText beginTime;
        protected Button btnDown;
        protected Button Button1;
        protected UserControls_CFooterControl CFooterControl1;
        protected CheckBox checkDay;
        protected CheckBox checkFromdomain;
        protected CheckBox checkMonth;
        protected CheckBox checkYear;
        protected HtmlInputText endTime;
        protected HtmlForm form1;
        protected GridView GridView1;
        protected UserControls_HeaderControl HeaderControl1;
        protected SqlDataSource SqlDataSource1;
        protected UserControls.Tongji_tuan Tongji1;

        /// <summary>
        /// 网页标题
        /// </summary>
        protected string strTitle = "";
        
        /// <summary>
        /// 导出按钮事件
        /// </summary>
        protected void btnDown_Click(object sender, EventArgs e)
        {
            // 导出excel
            string strFromdomain = Request.Form["checkFromdomain"];
            string strYear = Request.Form["checkYear"];
            string strMonth = Request.Form["checkMonth"];
            string strDay = Request.Form["checkDay"];

            string strFields = "";
            string strGroupFields = "";
            string strOrderFields = "";
            // 拼写时间条件
            string strCon = " where 1=1 ";

            strFields = "select count(*) as '数量'";

            // An unticked checkbox posts nothing and a ticked one posts "on", so only "on" turns a
            // grouping on.
            if (strYear != null && strYear != "" && strYear == "on")
            {
                strFields = strFields + ", year(Create_time) as '年' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",year(Create_time)";
                strOrderFields = strOrderFields + ",year(Create_time) desc";

            }

            if (strMonth != null && strMonth != "" && strMonth == "on")
            {
                strFields = strFields + ", month(Create_time) as '月' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",month(Create_time)";
                strOrderFields = strOrderFields + ",month(Create_time) desc";

            }

            if (strDay != null && strDay != "" && strDay == "on")
            {
                strFields = strFields + ", day(Create_time) as '日' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",day(Create_time)";
                strOrderFields = strOrderFields + ",day(Create_time) desc";

            }

            if (strFromdomain != null && strFromdomain != "" && strFromdomain == "on")
            {
                strFields = strFields + ",fromdomain as '来源地址' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",fromdomain";
                strOrderFields = strOrderFields + ",fromdomain desc";

            }

            strFields = strFields + "  from [User] ";


            if (beginTime.Value != "")
            {
                // A bare date parses to its midnight, so this takes in the whole begin day.
                strCon = strCon + " and Create_time >='" + DateTime.Parse(beginTime.Value).ToString() + "'";
            }
            if (endTime.Value != "")
            {
                DateTime dtEndTime = DateTime.Parse(endTime.Value);
                // One day is added so registrations later on the end day are counted; with begin
                // and end both set to the same day the range runs from that midnight to the next.
                dtEndTime = dtEndTime.AddDays(1);
                string dtTime = dtEndTime.ToString();
                strCon = strCon + " and Create_time <='" + dtTime + "'";
            }
            strFields = strFields + strCon;
            
            // Each grouping adds a leading comma, and the first is dropped here; year and month
            // ticked give "year(Create_time),month(Create_time)". With nothing ticked there is no
            // group by and the query returns one row holding the total count.
            if (strGroupFields != "")
            {
                // 取掉第一个,号
                strGroupFields = strGroupFields.Substring(1);
                strFields = strFields + " group by " + strGroupFields;
            }

            

            if (strOrderFields.Length > 0)
            {
                // Newest first, sorted by year, then month, then day, then source, in the order
                // the boxes are checked above.
                strFields = strFields + " order by " + strOrderFields.Substring(1);
            }
            
            DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query(strFields);

            downshuju(ds);
        }

        /// <summary>
        /// 搜索按钮
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            initPage();
        }

        /// <summary>
        /// EXCEL流
        /// </summary>
        /// <param name="ds">数据集</param>
        private void downshuju(DataSet ds)
        {
            // With no data set there is nothing to export, so an error is set and the user is sent
            // to another statistics page.
            if (ds == null)
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("Tongji_tuan_Order.aspx");
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>");
            // The UTF-8 charset declaration lets the Chinese headers and values read correctly
            // when the file is opened.
            sb.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
            sb.Append("<body><table border='1'>");

            sb.Append("<tr>");
            // ID is a running row number starting at 1, not a key from the table.
            sb.Append("<td>ID</td>");
            // Headers are written in a fixed order (year, month, day, source, count), and each row
            // below writes its cells in the same order, so headers and cells line up whatever the
            // query's column order.
            if (ds.Tables[0].Columns["年"] != null)
            {
                sb.Append("<td align='left'>年</td>");
            }
            if (ds.Tables[0].Columns["月"] != null)
            {
                sb.Append("<td align='left'>月</td>");
            }
            if (ds.Tables[0].Columns["日"] != null)
            {
                sb.Append("<td align='left'>日</td>");
            }
            if (ds.Tables[0].Columns["来源地址"] != null)
            {
                sb.Append("<td align='left'>来源地址</td>");
            }
            if (ds.Tables[0].Columns["数量"] != null)
            {
                sb.Append("<td align='left'>数量</td>");
            }

            sb.Append("</tr>");

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sb.Append("<tr>");
                sb.Append("<td>" + (i + 1).ToString() + "</td>");
                if (ds.Tables[0].Columns["年"] != null)
                {
                    sb.Append("<td align='left'>" + ds.Tables[0].Rows[i]["年"] + "</td>");
                }
                if (ds.Tables[0].Columns["月"] != null)
                {
                    sb.Append("<td align='left'>" + ds.Tables[0].Rows[i]["月"] + "</td>");
                }
                if (ds.Tables[0].Columns["日"] != null)
                {
                    sb.Append("<td align='left'>" + ds.Tables[0].Rows[i]["日"] + "</td>");
                }
                if (ds.Tables[0].Columns["来源地址"] != null)
                {
                    sb.Append("<td align='left'>" + ds.Tables[0].Rows[i]["来源地址"] + "</td>");
                }
                if (ds.Tables[0].Columns["数量"] != null)
                {
                    sb.Append("<td align='left'>" + ds.Tables[0].Rows[i]["数量"] + "</td>");
                }
                sb.Append("</tr>");
            }

            sb.Append("</table></body></html>");

            Response.ClearHeaders();
            Response.Clear();
            Response.Expires = 0;
            Response.Buffer = true;
            Response.AddHeader("Accept-Language", "zh-tw");
            // The body is an HTML table sent with an .xls name so spreadsheet programs open it;
            // Response.End stops the page here, so the page's own markup is never appended after
            // the table.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("tongji_user_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
            Response.ContentType = "Application/octet-stream";
            Response.Write(sb.ToString());
            Response.End();
            
        }
       

        /// <summary>
        /// PageIndexChanging
        /// </summary>
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page index is set before rebinding so the bind shows the new page.
            this.GridView1.PageIndex = e.NewPageIndex;
            initPage();
        }

        /// <summary>
        /// RowDataBound
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowView = (DataRowView)e.Row.DataItem;

                // Cell positions come from the column order of the result (count first, then year,
                // month, day, source), so this assumes the grid shows the result columns in that
                // same order.
                if (rowView.Row.Table.Columns["年"] != null)
                {
                    e.Row.Cells[rowView.Row.Table.Columns.IndexOf("年")].Text = rowView["年"].ToString() + "年";

                }
                if (rowView.Row.Table.Columns["月"] != null)
                {

                    string strMonth = rowView["月"].ToString();
                    // Single-digit months are padded so they line up in the grid; 3 becomes "03月".
                    if (strMonth.Length == 1)
                    {
                        strMonth = "0" + strMonth;
                    }
                    e.Row.Cells[rowView.Row.Table.Columns.IndexOf("月")].Text = strMonth + "月";

                }
                if (rowView.Row.Table.Columns["日"] != null)
                {
                    string strDay = rowView["日"].ToString();
                    // Days are padded the same way; 7 becomes "07日".
                    if (strDay.Length == 1)
                    {
                        strDay = "0" + strDay;
                    }
                    e.Row.Cells[rowView.Row.Table.Columns.IndexOf("日")].Text = strDay + "日";

                }
                if (rowView.Row.Table.Columns["数量"] != null)
                {
                    e.Row.Cells[rowView.Row.Table.Columns.IndexOf("数量")].Text = rowView["数量"].ToString() + "个";

                }
            }
        }
        
        /// <summary>
        /// Sorting
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            // The query is rebuilt from the posted boxes and dates on each postback, so sorting
            // and paging keep the current grouping and range.
            initPage();
            e.SortDirection = SortDirection.Descending;
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void initPage()
        {
            initTitle();

            string strFromdomain = Request.Form["checkFromdomain"];
            string strYear = Request.Form["checkYear"];
            string strMonth = Request.Form["checkMonth"];
            string strDay = Request.Form["checkDay"];

            string strFields = "";
            string strGroupFields = "";
            string strOrderFields = "";
            // 拼写时间条件
            string strCon = " where 1=1 ";

            strFields = "select count(*) as '数量'";
            
            // The grid query is built the same way as the export query, with the same checkbox and
            // date rules.
            if (strYear != null && strYear != "" && strYear =="on")
            {
                strFields = strFields + ", year(Create_time) as '年' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",year(Create_time)";
                strOrderFields = strOrderFields + ",year(Create_time) desc";
                
            }

            if (strMonth != null && strMonth != "" && strMonth == "on")
            {
                strFields = strFields + ", month(Create_time) as '月' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",month(Create_time)";
                strOrderFields = strOrderFields + ",month(Create_time) desc";

            }

            if (strDay != null && strDay != "" && strDay == "on")
            {
                strFields = strFields + ", day(Create_time) as '日' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",day(Create_time)";
                strOrderFields = strOrderFields + ",day(Create_time) desc";

            }

            if (strFromdomain != null && strFromdomain != "" && strFromdomain == "on")
            {
                strFields = strFields + ",fromdomain as '来源地址' ";
                // 拼写group list
                strGroupFields = strGroupFields + ",fromdomain";
                strOrderFields = strOrderFields + ",fromdomain desc";

            }

            strFields = strFields + "  from [User] ";

            if (beginTime.Value != "")
            {
                strCon = strCon + " and Create_time >='" + DateTime.Parse(beginTime.Value).ToString() + "'";
            }
            if (endTime.Value != "")
            {
                DateTime dtEndTime = DateTime.Parse(endTime.Value);
                dtEndTime = dtEndTime.AddDays(1);
                string dtTime = dtEndTime.ToString();
                strCon = strCon + " and Create_time <='" + dtTime + "'";
            }
            strFields = strFields + strCon;

            if (strGroupFields != "")
            {
                // 取掉第一个,号
                strGroupFields = strGroupFields.Substring(1);
                strFields = strFields + " group by " + strGroupFields;
            }

            

            if (strOrderFields.Length > 0)
            {
                strFields = strFields + " order by " + strOrderFields.Substring(1);
            }
            
            // The command and connection string are set at runtime on each bind, taken from the
            // "ConnectionString" app setting.
            this.SqlDataSource1.SelectCommand = strFields;
            this.SqlDataSource1.ConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
            // Pointing the grid at the data source makes DataBind pull rows through SqlDataSource1
            // with the command set above.
            GridView1.DataSourceID = "SqlDataSource1";
            System.Web.UI.DataSourceSelectArguments args = new System.Web.UI.DataSourceSelectArguments();

            // Sort support is declared on the select arguments so the grid's sorting requests can
            // go through this data source.
            args.AddSupportedCapabilities(DataSourceCapabilities.Sort);
            SqlDataSource1.Select(args);
            GridView1.DataBind();
            
        }

        /// <summary>
        /// 标题栏
        /// </summary>
        private void initTitle()
        {
            StringBuilder sblink = new StringBuilder();
            string strUrl = Request.Url.ToString();
            sblink.Append("<table >");
            sblink.Append("<tr>");
            sblink.Append("<td height=\"40px\" width=\"\">");
            if (strUrl.Contains("Tongji_tuan_User.aspx"))
            {
                
                sblink.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_user.aspx\"><font color=\"black\"><strong><h2>用户注册统计</h2></strong></font></a></td>");
            }
            else
            {
                
                sblink.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_user.aspx\"><font color=\"black\"><strong><h2>用户注册统计</h2></strong></font></a></td>");

            }

            sblink.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_UserOrder.aspx\"><font color=\"black\"><strong><h2>用户订单统计</h2></strong></font></a></td>");
            sblink.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_Order.aspx\"><font color=\"black\"><strong><h2>订单统计</h2></strong></font></a></td>");
            sblink.Append("<td width=\"\" height=\"40px\"><a href=\"Tongji_tuan_Team.aspx\"><font color=\"black\"><strong><h2>项目统计</h2></strong></font></a></td>");
            sblink.Append("</td>");
            sblink.Append("</tr>");
            sblink.Append("</table>");
            // strTitle holds the tab links to the four statistics pages.
            strTitle = sblink.ToString();
            
        }
       
        /// <summary>
        /// Page_Load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "fuwu";
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // On first load both dates are set to today, so the opening grid counts only
                // today's registrations. The dates are written and later parsed with the same
                // culture's short date format.
                beginTime.Value = DateTime.Now.ToShortDateString();
                endTime.Value = DateTime.Now.ToShortDateString();
                // On postbacks this method does not bind; the search, paging and sorting handlers
                // do.
                initPage();
            }
        }
    }
}
