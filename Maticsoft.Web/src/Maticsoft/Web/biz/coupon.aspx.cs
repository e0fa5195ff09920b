using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Utils;
using Wuqi.Webdiyer;

namespace Maticsoft.Web.biz
{
    public partial class coupon : tuanWeb.FBasePage
    {
        public string strCouponname = "";
        /// <summary>
        /// Builds the coupon table for the logged-in partner from the filter controls and the
        /// pager's current page, then gives the pager the total count.
        /// </summary>
        private void initPage()
        {
            // Response.Redirect(string) ends the response, so the cookie is never read below when
            // it is missing.
            if (GetCookie("partnerid") == null || GetCookie("partnerid") == "")
            {
                Response.Redirect("login.aspx");
            }
            string partnerid = GetCookie("partnerid").ToString();
            int partnerIdValue;
            // A non-numeric cookie leaves the id at 0, so the filter becomes Partner_id=0.
            int.TryParse(partnerid, out partnerIdValue);
            string where = " Partner_id=" + partnerIdValue;
            // Single quotes are doubled so the text stays inside the SQL string literal.
            if (txttitle.Text != null && txttitle.Text != "")
            {
                where = where + " and Title like '%" + txttitle.Text.Replace("'", "''") + "%'";
            }
            if (txtcoupon.Text != null && txtcoupon.Text != "")
            {
                where = where + " and ID='" + txtcoupon.Text.Replace("'", "''") + "'";
            }
            // A selected value of "0" means no state filter.
            if (ddlstate.SelectedValue != "0")
            {
                where = where + " and  Consume='" + ddlstate.SelectedValue.Replace("'", "''") + "'";
            }
            StringBuilder code = new StringBuilder();
            // Ten rows per page. The derived table joins Team and User so the filters can use
            // Title and the rows carry the names.
            Pagers ls = DbHelperSQL.SelectByPager("*",where , "Create_time desc", pager.CurrentPageIndex, 10, "(SELECT   [User].Username, [User].Email, Team.Title,team.city_id, Coupon.* FROM         Coupon LEFT OUTER JOIN Team ON Coupon.Team_id = Team.Id LEFT OUTER JOIN [User] ON Coupon.User_id = [User].Id)t", string.Empty, string.Empty);
            code.Append("<tr><th width=\"100\" nowrap>编号</th><th width=\"450\">项目名称</th><th width=\"160\">购买者</th><th width=\"60\" nowrap>密码</th><th width=\"100\" nowrap>开始时间</th><th width=\"100\" nowrap>有效日期</th><th width=\"160\">状态</th></tr>");
            DataTable dt = ls.MyData;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Even-indexed rows (the 1st, 3rd, ...) get the "alt" class.
                    if (i % 2 != 0)
                    {
                        code.Append("<tr  id='team-list-id-" + dr["id"] + "'>");
                    }
                    else
                    {
                        code.Append("<tr class=\"alt\"  id='team-list-id-" + dr["id"] + "'>");
                    }
                   
                    code.Append("<td>" + dr["id"] .ToString() + "</td>");
                    Maticsoft.Model.Category CityMode = (dr["City_id"] == DBNull.Value) ? null : new Maticsoft.BLL.Category().GetModel(int.Parse(dr["City_id"].ToString()));
                    Maticsoft.Model.Team teamlist = new Maticsoft.BLL.Team().GetModel(int.Parse(dr["Team_id"].ToString()));
                    ///项目名称
                    code.Append("<td>" + dr["Team_id"].ToString() + "&nbsp;(<a class=\"deal-title\" href=\"/team.aspx?id=" + dr["Team_id"].ToString() + "\" target=\"_blank\">" + (teamlist != null ? HttpUtility.HtmlEncode(teamlist.Title) : string.Empty) + "</a>)</td>");
                    //购买者
                    Maticsoft.Model.UserInfo buyuserList = new Maticsoft.BLL.UserInfo().GetModel(int.Parse(dr["User_id"].ToString()));
                    code.Append("<td nowrap>" + (buyuserList != null ? HttpUtility.HtmlEncode(buyuserList.Email) : string.Empty) + "<br/>" + (buyuserList != null ? HttpUtility.HtmlEncode(buyuserList.Username) : string.Empty) + "</td>");
                    // The password cell is written only when ASSystem is set.
                    if (ASSystem != null)
                    {
                        // Secrets are shown only when partnerdown is 1. Any other value masks
                        // them.
                        if(ASSystem.partnerdown==1)
                        {
                            code.Append("<td>" + dr["Secret"].ToString() + "</td>");
                        }
                        else
                        {
                            code.Append("<td>*******</td>");
                        }
                    }
                    
                    ///开始时间
                    code.Append("<td nowrap>" + (dr["start_time"] is DateTime ? DateTime.Parse(dr["start_time"].ToString()).ToString("yyyy-MM-dd") : string.Empty) + "</td>");
                    ///有效期
                    code.Append("<td nowrap>" + DateTime.Parse(dr["Expire_time"].ToString()).ToString("yyyy-MM-dd") + "</td>");

                    ///团购券状态
                    if (dr["Consume"].ToString() == "Y")
                    {
                        // Consumed takes precedence, so a used coupon is never shown as expired.
                        code.Append("<td nowrap>已消费<br/>");
                    }
                    else if (dr["expire_time"] != null && dr["expire_time"].ToString() != "")
                    {
                        // Compared by date only, so a coupon that expires today still shows as
                        // valid.
                        if (DateTime.Parse(dr["expire_time"].ToString()).Date < DateTime.Today)
                        {
                            code.Append("<td nowrap>已过期</td>");
                        }
                        else
                        {
                            code.Append("<td nowrap>有效</td>");
                        }
                    }
                    else
                    {
                        // A coupon with no expire time counts as valid.
                        code.Append("<td nowrap>有效</td>");
                    }
                    code.Append("</tr>");
                }
            }
            else
            {
                // Shown when the current page has no rows.
                code.Append("<tr><td colspan=\"6\">暂无数据！</td></tr>");
            }
            this.ltCouponn.Text = code.ToString();
            // TotalRecords comes from the same filtered query, so the pager's page count matches
            // the filter.
            pager.RecordCount = ls.TotalRecords;
        }
        
        /// <summary>
        /// The first load builds the list once. A post from the "筛选" button rebuilds it with the
        /// current filters.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                if (ASSystem != null)
                {
                    strCouponname = ASSystem.Couponname;
                }
                initPage();
            }
            if (Request["btnselect"]=="筛选")
            {
                initPage();
            }
        }

        /// <summary>
        /// Rebuilds using the pager's new CurrentPageIndex.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }
    }
}
