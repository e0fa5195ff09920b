using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using tuanWeb;

public partial class WebPage_Youhui_Weixiaofei :SystemBBasePage 
{
    /// <summary>
    /// Coupon实例化BLL
    /// </summary>
    public Maticsoft.BLL.Coupon coup = new Maticsoft.BLL.Coupon();

    /// <summary>
    /// Coupon实例化Model
    /// </summary>
    public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();

    /// <summary>
    /// 每页条数
    /// </summary>
    private int pageIndex =Convert.ToInt32( Maticsoft.Web.PageIndex.PageIndex.pageIndex);

    /// <summary>
    /// 查询条件
    /// </summary>  
    private string sql = "1=1 and Consume='N'";

    /// <summary>
    /// Runs after OnLoad on the postback, so sql already carries the text box filters, and the
    /// literals rendered in OnLoad are replaced. pageIndex holds the page size: with 20 and
    /// NewPageIndex 3, the first 40 matching Ids are skipped.
    /// </summary>
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        weiXiaofei(pageIndex, e.NewPageIndex, sql + " and  Id not in(select top " + pageIndex * (e.NewPageIndex - 1) +
            " Id from coupon where " + sql + ")");

    }

    /// <summary>
    /// 页面load
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);//此处请勿删除
        this.HeaderControl1.Select = "youhuiquan";

        if (Request.HttpMethod == "POST")
        {
            if(txtteamid.Text!="")
            {
                long teamId;
                // A non-numeric team id matches nothing rather than dropping the filter.
                if (long.TryParse(txtteamid.Text, out teamId))
                {
                    // teamId is a parsed long, so it is concatenated without quotes.
                    sql += " and Team_id=" + teamId + " ";
                }
                else
                {
                    sql += " and 1=0 ";
                }
            }
            if(txtcouponid.Text!="")
            {
                // Quotes are doubled so the typed id stays inside the SQL string literal.
                sql += " and Id='" + txtcouponid.Text.Replace("'", "''") + "' ";
            }
        }
        pageSum(sql, pageIndex);
        weiXiaofei(pageIndex, 10, sql);
    }



    /// <summary>
    /// 设定分页条数及总页数
    /// </summary>
    /// <param name="where"></param>
    /// <param name="count"></param>
    private void pageSum(string where, int count)
    {
        this.AspNetPager1.AlwaysShow = true;
        // Reset to page 1 on every load. A page change then renders the requested page afterwards.
        this.AspNetPager1.CurrentPageIndex = 1;
        this.AspNetPager1.PageSize = count;
        // The record count comes from loading every matching coupon.
        this.AspNetPager1.RecordCount = coup.GetModelList(where).Count;
        this.AspNetPager1.DataBind();
    }



    /// <summary>
    /// 获得一个对象实体
    /// </summary>
    public void UpdateTime(string id)
    {
        coupmodel = coup.GetModel(id);
    }
    /// <summary>
    /// 设定
    /// </summary>
    /// <param name="sumPage"></param>
    /// <param name="indexPage"></param>
    /// <param name="where"></param>
    private void weiXiaofei(int sumPage, int indexPage, string where)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<tr >");
        sb.Append("<th width='100'>编号</th>");
        sb.Append("<th width='320'>项目</th>");
        sb.Append("<th width='180'>用户</th>");
        sb.Append("<th width='100'>开始时间</th>");
        sb.Append("<th width='80' nowrap>截至日期</th>");
        sb.Append("<th width='40' nowrap>短信</th>");
        sb.Append("<th width='40' nowrap>操作</th>");
        sb.Append("</tr>");

        Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
        Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
        Maticsoft.Model.Team teamModel = new Maticsoft.Model.Team();

        StringBuilder sb2 = new StringBuilder();
        int i = 0;
        foreach (Maticsoft.Model.Coupon model in coup.GetList1(sumPage, pageIndex, where))
        {
            // i starts at 0, so the first, third, fifth rows get the 'alt' class.
            if (i % 2 != 0)
            {
                sb2.Append("<tr>");
            }
            else
            {
                sb2.Append("<tr class='alt'>");
            }
            i++;

            sb2.Append("<td>" + HttpUtility.HtmlEncode(model.Id) + "</td>");

            teamModel = teamBll.GetModel(model.Team_id);
            if (teamModel != null)
            {
                sb2.Append("<td>" + teamModel.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + teamModel.Id + "' target='_blank'>" + HttpUtility.HtmlEncode(teamModel.Title) + "</a>)</td>");
            }
            else
            {
                // Unknown team: an empty link cell keeps the column layout.
                sb2.Append("<td>&nbsp;(<a class='deal-title' href='/team.aspx?id=ZTNA==' target='_blank'>&nbsp;</a>)</td>");
            }

            // Writes one cell per matching user. With no match the row has one cell fewer.
            foreach (Maticsoft.Model.UserInfo userModel in userBll.GetModelList("Id=" + model.User_id))
            {
                sb2.Append("<td nowrap>" + HttpUtility.HtmlEncode(userModel.Email) + "<br/>" + HttpUtility.HtmlEncode(userModel.Username) + "</td>");
            }
            sb2.Append("<td nowrap>" + (model.Start_time.HasValue ? model.Start_time.Value.ToString("yyyy-MM-dd") : string.Empty) + "</td>");
            sb2.Append("<td nowrap>" + model.Expire_time + "</td>");
            sb2.Append("<td>" + model.Sms + "</td>");
            // The Id is URL-encoded for the query string, then attribute-encoded for the href.
            sb2.Append("<td class='op'><a href='/ajax/coupon.aspx?action=sms&id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(model.Id)) + "' class='ajaxlink'>短信</a></td>");
            sb2.Append("</tr>");
        }

        Literal1.Text = sb.ToString();
        Literal2.Text = sb2.ToString();
    }
}
