using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Utils;
using Maticsoft.DBUtility;

namespace tuan.Web.WebPage
{
    public partial class DingDan_WeiFaHuo : OrderBBasePage
    {
        private string expresshtml = string.Empty;
        protected string pagerhtml = string.Empty;
        //快递公司Html
        protected string ExpressHtml
        {
            get
            {
                // Built once per page instance and kept in the field; an empty string marks "not
                // built yet".
                if (expresshtml == string.Empty)
                {
                    // {0} is filled with the order id by GetExpressHtml, so each row's select gets
                    // its own element id.
                    expresshtml = "<select id='order_express_id_{0}'>";
                    DataTable dt = new DataTable();
                    using (tuanDataBase db = new tuanDataBase(false))
                    {
                        // Highest Sort_order comes first.
                        dt = db.SqlExecDatatable("select id,Name from Category where zone='express' order by Sort_order desc");
                    }
                    for (int i=0;i<dt.Rows.Count;i++)
                    {
                        DataRow dr = dt.Rows[i];
                        expresshtml = this.expresshtml+ "<option value='" + dr["id"] + "'>" + dr["name"] + "</option>";
                    }
                    expresshtml += "</select>";
                }
                return expresshtml;
            }
        }

        protected string GetExpressHtml(object orderid)
        {
            return string.Format(ExpressHtml, orderid);
        }

        /// <summary>
        /// 控制页面加载
        /// </summary>
        /// <param name="e">页面加载参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string result;
            //订单未付款现金付款
            int orderid = Helper.GetInt(Request["id"], 0);
            int key = Helper.GetInt(Request["key"], 1);
            if (orderid > 0)
            {
                result=ActionHelper.Manager_Cash(orderid, AsUser.Id);
                if (result == string.Empty)
                {
                    SetSuccess("订单ID" + orderid + "更改为已付款成功");
                }
                else
                {
                    SetError(result);
                }
                // Redirects to the referrer when known, else to this path without a query, so a
                // refresh does not repeat the action.
                string url = Request.Url.AbsolutePath;
                if (Request.UrlReferrer != null)
                {
                    url = Request.UrlReferrer.AbsoluteUri;
                }
                Response.Redirect(url);
                Response.End();

            }
            else
            { 
                //删除没完成未付款的订单
                orderid = Helper.GetInt(Request["delete"], 0);
                if (orderid > 0)
                {
                    result = ActionHelper.Manager_DeleteOrder(orderid, AsUser.Id);
                    if (result == string.Empty)
                    {
                        SetSuccess("订单ID" + orderid + "删除成功");
                    }
                    else
                    {
                        SetError(result);
                    }
                    string url = Request.Url.AbsolutePath;
                    if (Request.UrlReferrer != null)
                    {
                        url = Request.UrlReferrer.AbsoluteUri;
                    }
                    Response.Redirect(url);
                    Response.End();
                }
                else
                {
                    //日历添加
                    this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
                    //起始页数
                    int pageindex = 1;
                    //查询语句,从查询字段session中取得
                    string whereString = dingdansearch1.GetWhereString();
                    //排序字段
                    string orderString = "pay_time asc";
                    //追加固定条件,只查询已付款并且未填写快递单号的订单
                    whereString += " and Express='Y' and Express_id=0 and state='pay' ";
                    // A POST (search submit) redirects to page 1 of the GET URL carrying the
                    // filter, so paging links reuse the same query.
                    if (Request.HttpMethod == "GET")
                    {   //GET方式更新页码
                        pageindex = Helper.GetInt(Request.QueryString["page"], 1);
                    }
                    else
                    {   
                        //POST方式刷新数据并跳转到第一页
                        Response.Redirect(string.Format(dingdansearch1.GetUrl(), 1));
                        Response.End(); 
                        return;
                    }
                    // 30 rows per page, oldest payment first; the derived table aliases the joined
                    // order and user columns so the where and order strings can name them
                    // unambiguously.
                    Pagers listdata = DbHelperSQL.SelectByPager("*",
                        whereString, orderString, pageindex, 30,
                        @"(select [Order].Id as order_id,User_id,Email,Username,Quantity,Origin,Service,Credit,[order].Money as order_money,Express,[Order].Create_time as order_create_time,Pay_time,[user].mobile as user_mobile,state,team_id,pay_id,Express_no,[order].mobile as order_mobile,Express_id,[order].Address as order_address from [Order] inner join [User] on([Order].User_id=[User].Id))t",
                        string.Empty, string.Empty);
                    datacontainer.DataSource = listdata.MyData;
                    datacontainer.DataBind();
                    string url = dingdansearch1.GetUrl();
                    // The page size here must match the 30 used for the query.
                    pagerhtml = WebSiteHelper.GetPagerHtml(30, listdata.TotalRecords, pageindex, url);
                    ordermenu1.Menu = 6;
                    HeaderControl1.Select = tuanWeb.BasePage.order;
                }
            }
        }

        /// <summary>
        /// 设置团购详情
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">行数据</param>
        protected void datacontainer_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only item rows carry a data row; header and footer are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                if (drv != null)
                {
                    Repeater r = (Repeater)e.Item.FindControl("teamcontainer");
                    // Orders with detail lines list one line per detail with its team and num;
                    // orders without fall back, through ISNULL over the left join, to the order's
                    // own team_id and quantity.
                    r.DataSource = DbHelperSQL.SelectByFilter("*", string.Empty, "teamid asc", "(select t.*,product from(select ISNULL(teamid,team_id) as teamid,ISNULL(num,quantity) as num,ISNULL([orderdetail].result,[Order].result) as result from [Order] left join [orderdetail] on([Order].Id=[orderdetail].Order_id) where [Order].Id=" + drv["order_id"] + ")t left join [Team] on(t.teamid=Team.Id))t");
                    r.DataBind();
                }
            }
        }


    }
}
