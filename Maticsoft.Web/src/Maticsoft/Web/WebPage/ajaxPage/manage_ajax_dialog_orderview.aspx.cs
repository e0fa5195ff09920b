using System;
using System.Data;
using System.Data.SqlClient;
using Utils;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    /// <summary>
    /// 订单详情对话框，由 /ajax/manage.aspx?action=orderview 执行；快递订单在此填写快递公司和快递单号（提交给本页）
    /// </summary>
    public class manage_ajax_dialog_orderview : tuanWeb.OrderBBasePage
    {
        protected Maticsoft.Model.Order order;
        protected Maticsoft.Model.UserInfo user;
        /// <summary>订单的项目(teamid,num,result,product)</summary>
        protected DataTable teams = new DataTable();
        /// <summary>快递公司(id,name)</summary>
        protected DataTable expresses = new DataTable();
        /// <summary>管理员备注(manage_getorder_adminremark.aspx 的输出)</summary>
        protected string adminremark = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The order id comes from the orderview parameter. An unknown id leaves order null,
            // and the page renders without data.
            int id = Helper.GetInt(Request["orderview"], 0);
            order = new Maticsoft.BLL.Order().GetModel(id);
            if (order == null)
            {
                return;
            }
            // Express details are saved only for express orders. The redirect ends the request, so
            // nothing below runs.
            if (Request.HttpMethod == "POST" && order.Express == "Y")
            {
                using (tuanDataBase db = new tuanDataBase(false))
                {
                    db.SqlExec("update [order] set express_id=@express_id,express_no=@express_no where id=@id", new SqlParameter[] {
                        new SqlParameter("express_id", Helper.GetInt(Request.Form["express_id"], 0)),
                        new SqlParameter("express_no", Helper.GetString(Request.Form["express_no"], string.Empty).Trim()),
                        new SqlParameter("id", id) });
                }
                SetSuccess("订单ID" + id + "快递信息保存成功");
                // Falls back to the current-orders list when there is no referrer.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.AbsoluteUri : "/WebPage/Dingdan_DangqiDingdan.aspx");
                Response.End();
            }
            user = new Maticsoft.BLL.UserInfo().GetModel(order.User_id);
            using (tuanDataBase db = new tuanDataBase(false))
            {
                // ISNULL prefers the detail row and falls back to the order's own team, quantity
                // and result when the order has no detail rows.
                teams = db.SqlExecDatatable("select * from (select t.*,product from(select ISNULL(teamid,team_id) as teamid,ISNULL(num,quantity) as num,ISNULL([orderdetail].result,[Order].result) as result from [Order] left join [orderdetail] on([Order].Id=[orderdetail].Order_id) where [Order].Id=@id)t left join [Team] on(t.teamid=Team.Id))t order by teamid asc", new SqlParameter[] { new SqlParameter("id", id) });
                expresses = db.SqlExecDatatable("select id,Name from Category where zone='express' order by Sort_order desc");
            }
            // The remark is the rendered output of another page for the same order id.
            adminremark = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/manage_getorder_adminremark.aspx?id=" + id);
        }
    }
}
