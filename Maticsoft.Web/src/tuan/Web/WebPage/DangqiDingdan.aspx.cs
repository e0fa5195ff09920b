using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using Utils;

namespace tuan.Web.WebPage
{
    public partial class Dingdan_DangqiDingdan : tuanWeb.OrderBBasePage
    {
        protected string pagerhtml = string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int id, pageindex;
            string url;
            id = Helper.GetInt(Request["id"], 0);//订单
            // Key 1 and any unlisted value add no state filter.
            int attr = Helper.GetInt(Request["key"], 1);
            // "id" (mark as cash-paid) takes precedence over "delete". Only one action runs per
            // request, and both end in a redirect.
            if (id > 0)
            {
                string msg = Utils.ActionHelper.Manager_Cash(id, AsUser.Id);
                // An empty message means the action succeeded.
                if (msg == string.Empty)
                {
                    this.SetSuccess("订单ID" + id + "更改为已付款成功");
                }
                else
                {
                    this.SetError(msg);
                }
                // Going back to the referring list page drops the action parameter. Without a
                // referrer, the page itself without the action parameter is used.
                url = Request.Url.AbsolutePath;
                if (Request.UrlReferrer != null)
                {
                    url = Request.UrlReferrer.AbsoluteUri;
                }
                Response.Redirect(url);
                // Ends the request so the list below is not built.
                Response.End();
            }
            else
            {
                id = Helper.GetInt(Request["delete"], 0);
                if (id > 0)
                {
                    string msg = Utils.ActionHelper.Manager_DeleteOrder(id, AsUser.Id);
                    if (msg == string.Empty)
                    {
                        this.SetSuccess("订单ID" + id + "删除成功");
                    }
                    else
                    {
                        this.SetError(msg);
                    }
                    url = Request.Url.AbsolutePath;
                    if (Request.UrlReferrer != null)
                    {
                        url = Request.UrlReferrer.AbsoluteUri;
                    }
                    Response.Redirect(url);
                    Response.End();
                }
                else
                {
                    this.Page.Header.Controls.Add(new LiteralControl("<script src='" + this.WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));


                    pageindex = 1;
                    string where = dingdansearch1.GetWhereString();
                    string order = "order_create_time desc";
                    switch (attr)
                    {
                        case 2:
                            where += " and state='pay'";
                            order = "pay_time desc";
                            break;
                        case 3:
                            where += " and state='unpay'";
                            order = "order_create_time desc";
                            break;
                        case 4:
                            where += " and state='cancel'";
                            order = "order_create_time desc";
                            break;
                        case 5:
                            where += " and state='refund'";
                            order = "pay_time desc";
                            break;
                        // Case 8 lists shipped express orders that have both a carrier and a
                        // tracking number. Case 9 lists express orders missing either one.
                        case 8:
                            where += " and (Express='Y' and Express_id>0 and len(Express_no)>0)";
                            order = "pay_time desc";
                            break;
                        case 9:
                            where += " and Express='Y' and (Express_id=0 or len(Express_no)=0)";
                            order = "pay_time desc";
                            break;
                    }
                    // Paging is GET-only. A search POST is redirected to the GET address at page
                    // 1.
                    if (Request.HttpMethod == "GET")
                    {
                        pageindex = Helper.GetInt(Request.QueryString["page"], 1);
                    }
                    else
                    {
                        Response.Redirect(string.Format(dingdansearch1.GetUrl(), 1));
                        Response.End();
                        return;
                    }
                    // 30 rows per page, which must match the size passed to GetPagerHtml. The
                    // derived table joins orders with users and adds the carrier name from
                    // Category through express_id.
                    Pagers pagers = DbHelperSQL.SelectByPager("*", where, order, pageindex, 30, "(select t.*,Category.name as Category_name from (select [Order].Id as order_id,User_id,Email,Username,Quantity,Origin,Service,Credit,[order].Money as order_money,Express,[Order].Create_time as order_create_time,Pay_time,[user].mobile as user_mobile,state,team_id,pay_id,Express_no,[order].mobile as order_mobile,Express_id,express_xx from [Order] inner join [User] on([Order].User_id=[User].Id))t  left join [Category] on(Category.id=express_id))t", string.Empty, string.Empty);
                    this.datacontainer.DataSource = pagers.MyData;
                    this.datacontainer.DataBind();
                    string pageurl = dingdansearch1.GetUrl();
                    // Example: 95 records at 30 per page span pages 1 to 4.
                    this.pagerhtml = WebSiteHelper.GetPagerHtml(30, pagers.TotalRecords, pageindex, pageurl);
                    ordermenu1.Menu = attr;
                    this.HeaderControl1.Select = tuanWeb.BasePage.order;
                }
            }
        }
        protected void datacontainer_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                DataRowView row = (DataRowView)e.Item.DataItem;
                if (row != null)
                {
                    Literal link = (Literal)e.Item.FindControl("link");
                    if ((row["state"].ToString() == "pay" || row["state"].ToString() == "pay"))
                    {
                        link.Text = "<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + row["order_id"] + "'>详情</a>";
                    }
                    else if ((row["state"].ToString() == "cancel"))
                    {
                        // Cancelled orders can be deleted. Unpaid orders can be marked as
                        // cash-paid or deleted. The others only get a details link.
                        link.Text = "<a href='Dingdan_DangqiDingdan.aspx?delete=" + row["order_id"] + "' ask='确定删除本单吗？'>删除</a>"
                            + "<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + row["order_id"] + "'>详情</a>";
                    }
                    else if ((row["state"].ToString() == "unpay"))
                    {
                        link.Text = "<a href='Dingdan_DangqiDingdan.aspx?id=" + row["order_id"] + "' ask='确定本单为现金付款?'>现金</a> &nbsp;&nbsp;"
                            + "<a href='Dingdan_DangqiDingdan.aspx?delete=" + row["order_id"] + "' ask='确定删除本单吗？'>删除</a>"
                            + "<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + row["order_id"] + "'>详情</a>";
                    }
                    else if ((row["state"].ToString() == "refund"))
                    {
                        link.Text = "<a class='ajaxlink' href='/ajax/manage.aspx?action=orderview&amp;orderview=" + row["order_id"] + "'>详情</a>";
                    }
                    Repeater teams = (Repeater)e.Item.FindControl("teamcontainer");
                    // The left join with ISNULL lets an order without detail rows still yield one
                    // row, built from its own team_id, quantity and result.
                    teams.DataSource = DbHelperSQL.SelectByFilter("*", string.Empty, "teamid asc", "(select t.*,product from(select ISNULL(teamid,team_id) as teamid,ISNULL(num,quantity) as num,ISNULL([orderdetail].result,[Order].result) as result from [Order] left join [orderdetail] on([Order].Id=[orderdetail].Order_id) where [Order].Id=" + row["order_id"] + ")t left join [Team] on(t.teamid=Team.Id))t");
                    teams.DataBind();
                }
            }
        }
    }
}
