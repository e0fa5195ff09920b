using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace tuan.Web.WebPage
{
    /// <summary>
    /// 用户订单统计：按用户统计一段时间内已付款订单的单数、购买数量和金额
    /// （其他统计页的“用户订单统计”链接到这里）
    /// </summary>
    public class Tongji_tuan_UserOrder : tuanWeb.SystemBBasePage
    {
        protected HtmlInputText beginTime;
        protected HtmlInputText endTime;
        protected Button Button1;
        protected GridView GridView1;
        protected SqlDataSource SqlDataSource1;
        protected UserControls_HeaderControl HeaderControl1;
        protected UserControls.Tongji_tuan Tongji1;
        protected UserControls_FooterControl FooterControl1;

        /// <summary>
        /// Reset to the first page so that a new date range never opens on a page index left over
        /// from the previous search.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            GridView1.PageIndex = 0;
            initPage();
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            initPage();
        }

        /// <summary>
        /// 按支付时间（含结束日当天）统计，绑定表格
        /// </summary>
        private void initPage()
        {
            DateTime begin, end;
            // Both dates must parse. Otherwise the error is shown and the grid keeps whatever it
            // was last bound to.
            if (!DateTime.TryParse(beginTime.Value, out begin) || !DateTime.TryParse(endTime.Value, out end))
            {
                SetError("您填写的时间格式有错误,请重新填写");
                return;
            }
            SqlDataSource1.ConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
            // Only paid orders are included. They are grouped per user and sorted by total amount,
            // highest first.
            SqlDataSource1.SelectCommand = "select u.Id as '用户ID', u.Username as '用户名', count(o.Id) as '订单数', sum(o.Quantity) as '购买数量', sum(o.Origin) as '总款'"
                + " from [order] o inner join [user] u on o.User_id=u.Id where o.State='pay' and o.Pay_time>=@begin and o.Pay_time<@end"
                + " group by u.Id, u.Username order by sum(o.Origin) desc";
            // Parameters are cleared first because this runs on every search and page change, and
            // Add would otherwise stack duplicate names.
            SqlDataSource1.SelectParameters.Clear();
            // The range is half-open: from midnight of the begin day up to, but not including,
            // midnight after the end day. A payment at 23:30 on the end day is therefore included.
            // The "s" format keeps the DateTime conversion independent of the culture.
            SqlDataSource1.SelectParameters.Add("begin", DbType.DateTime, begin.Date.ToString("s"));
            SqlDataSource1.SelectParameters.Add("end", DbType.DateTime, end.Date.AddDays(1).ToString("s"));
            GridView1.DataSourceID = "SqlDataSource1";
            GridView1.DataBind();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "fuwu";
            if (!IsPostBack)
            {
                // The first load defaults both fields to today. Postbacks keep the values the user
                // entered.
                beginTime.Value = DateTime.Now.ToShortDateString();
                endTime.Value = DateTime.Now.ToShortDateString();
                initPage();
            }
        }
    }
}
