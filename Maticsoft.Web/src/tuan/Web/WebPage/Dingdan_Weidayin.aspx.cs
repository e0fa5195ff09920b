/*
 * Lists paid express-delivery orders whose express_xx differs from the literal in the filter, 30
 * per page in pay_time order. OnLoad adds fixed conditions to the search control's filter, stores
 * the encoded filter in a field and in Session["printwhere"], and binds one page of an
 * Order/User/Category join to the outer repeater. Binding each row runs a second query that fills
 * a nested repeater with that order's team lines. Non-GET requests are redirected to page 1 of the
 * search URL. ExpressHtml builds an express-company select template once per page instance, and
 * GetExpressHtml fills in an order id.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using Utils;
using tuanWeb;

namespace tuan.Web.WebPage
{
    public partial class Dingdan_Weidayin : OrderBBasePage
    {
        /// <summary>
        /// Empty until ExpressHtml first builds it, then reused.
        /// </summary>
        private string expresshtml = string.Empty;

        protected string pagerhtml = string.Empty;

        /// <summary>
        /// Base64 of the UTF-8 URL-encoded filter, set in OnLoad.
        /// </summary>
        protected string where = string.Empty;
        protected void datacontainer_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows carry a DataRowView; header, footer and separator rows are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;
                if (drv != null)
                {
                    Repeater teamContainer = (Repeater)e.Item.FindControl("teamcontainer");
                    // ISNULL prefers orderdetail columns; the left join keeps orders without
                    // detail rows, which yield one row from the Order's own team_id, quantity and
                    // result.
                    string sql = "select t.*,product from(select ISNULL(teamid,team_id) as teamid,ISNULL(num,quantity) as num,ISNULL([orderdetail].result,[Order].result) as result from [Order] left join [orderdetail] on([Order].Id=[orderdetail].Order_id) where [Order].Id=" + drv["order_id"] + ")t left join [Team] on(t.teamid=Team.Id)";
                    // The query is wrapped as a derived table so SelectByFilter can sort it by
                    // teamid.
                    teamContainer.DataSource = DbHelperSQL.SelectByFilter("*", string.Empty, "teamid asc", "(" + sql + ")t");
                    teamContainer.DataBind();
                }
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
            int pageindex = 1;
            // This local shadows the field, which gets the encoded value below.
            string where = dingdansearch1.GetWhereString();
            string order = "pay_time asc";

            where += " and state='pay' and Express='Y' and Express_id>0 and isnull(express_xx,'')<>'已打印' ";

            // Encoding runs after the fixed conditions are appended, so the stored filter includes
            // them.
            this.where = Convert.ToBase64String(HttpUtility.UrlEncodeToBytes(where, System.Text.Encoding.UTF8));
            Session["printwhere"] = this.where;

            if (Request.HttpMethod == "GET")
            {
                pageindex = Helper.GetInt(Request.QueryString["page"], 1);
            }
            else
            {
                // Page 1 is formatted into the search URL; End stops the rest of the page from
                // running.
                Response.Redirect(string.Format(dingdansearch1.GetUrl(),1));
                Response.End();
                return;
            }
            // The inner join on category drops orders whose Express_id has no Category row.
            Pagers pagers = DbHelperSQL.SelectByPager("*",where,order,pageindex,30, "(select t.*,Category.name as category_name from (select [Order].Id as order_id,User_id,Email,Username,Quantity,Origin,Service,Credit,[order].Money as order_money,Express,[Order].Create_time as order_create_time,Pay_time,[user].mobile as user_mobile,state,team_id,pay_id,Express_no,[order].mobile as order_mobile,Express_id,[order].Address as order_address,express_xx from [Order] inner join [User] on([Order].User_id=[User].Id))t inner join [category] on(category.id=t.Express_id))t");
            datacontainer.DataSource = pagers.MyData;
            datacontainer.DataBind();

            //分页控件
            string url = dingdansearch1.GetUrl();
            // The page size of 30 must match the size passed to SelectByPager, or the links won't
            // line up with the data.
            pagerhtml = WebSiteHelper.GetPagerHtml(30, pagers.TotalRecords, pageindex, url);
            this.HeaderControl1.Select = BasePage.order;
            this.ordermenu1.Menu = 7;
        }

        protected string ExpressHtml
        {
            get
            {
                // Built at most once per page instance, so the Category query runs once however
                // many rows ask for it.
                if (expresshtml == string.Empty)
                {
                    expresshtml = "<select id='order_express_id_{0}'>";
                    System.Data.DataTable ct = new System.Data.DataTable();

                    using (tuanDataBase td = new tuanDataBase(false))
                    {
                        ct = td.SqlExecDatatable("select id,Name from Category where zone='express' order by Sort_order desc");
                    }
                    for (int i = 0; i < ct.Rows.Count; i++)
                    {
                        System.Data.DataRow r = ct.Rows[i];
                        expresshtml += "<option value='" + r["id"] + "'>" + r["name"] + "</option>";
                    }
                    expresshtml += "</select>";
                }
                return expresshtml;
            }
        }

        protected string GetExpressHtml(object orderid)
        {
            // The {0} becomes the order id, so order 42 gets the select id order_express_id_42.
            return string.Format(ExpressHtml,orderid);
        }
    }
}
