using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.Web.PageIndex;
using Wuqi.Webdiyer;
using System.Text;
using Utils;
using Maticsoft.DBUtility;
using System.Collections.Generic;


/// <summary>
/// Lists feedback entries with delete and "handle" links, filtered by content text and category.
/// </summary>
public class WebPage_Index_FankuiYijian : tuanWeb.SystemBBasePage
{
    #region 控件
    protected AspNetPager AspNetPager1;
    protected Button Button1;
    protected DropDownList cate;
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected TextBox likename;
    protected Literal Literal1;
    protected Literal Literal2;
    protected bool result;
    #endregion

    #region 变量
    private int Uid = 0;
    private Maticsoft.BLL.Feedback feedBack = new Maticsoft.BLL.Feedback();
    private Maticsoft.Model.Feedback feed = new Maticsoft.Model.Feedback();
    private string sql = "1=1 ";
    private int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    #endregion

    #region 属性
    /// <summary>
    /// 保存分页数值
    /// </summary>
    private int page { get { return (this.ViewState["page"] != null) ? Convert.ToInt32(this.ViewState["page"].ToString()) : 1; } set { this.ViewState["page"] = value; } }
    #endregion

    #region 事件：初始化
    protected override void OnLoad(EventArgs e)
    {

        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // Response.Redirect ends the request here, so the "del" parameter is not on the reloaded
        // URL and a refresh does not repeat the delete.
        if (Request.QueryString["del"] != null)
        {
            feedBack.Delete(Convert.ToInt32(Request.QueryString["del"].ToString()));
            SetSuccess("删除成功！");
            Response.Redirect("Index_FankuiYijian.aspx");
        }
        if (Request.QueryString["update"] != null && Request.QueryString["type"] != null)
        {
            // In the link built below, "update" carries the current admin id and "type" carries
            // the feedback id. They are passed to updateFeedBack in that order.
            updateFeedBack(Convert.ToInt32(Request.QueryString["update"].ToString()), Convert.ToInt32(Request.QueryString["type"].ToString()));
            SetSuccess("处理成功！");
            Response.Redirect("Index_FankuiYijian.aspx");
        }
        if (likename.Text != string.Empty)
        {
            sql += " and Content like '%"+likename.Text.Replace("'", "''")+"%' ";
        }
        // Index 0 is the unfiltered choice, so only a later entry adds a category condition.
        if (cate.SelectedIndex > 0)
        {
            sql += " and Category='" + Helper.GetString(cate.SelectedValue, string.Empty).Replace("'", "''") + "' ";
        }
        // The record count is taken with the same filter that the listing uses.
        pageSum(sql, pageSize);
        // Both branches load page 1 with the current filters.
        if (!IsPostBack)
        {
            getFankui(pageSize, 1, sql);
        }
        else
        {
            getFankui(pageSize, 1, sql);
        }
    }
    #endregion

    #region 事件：页面索引变化
    protected void AspNetPager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        // ViewState keeps NewPageIndex + 1, but the listing is given NewPageIndex unchanged.
        page = e.NewPageIndex + 1;
        getFankui(pageSize, e.NewPageIndex, sql);
    }
    #endregion

    #region 方法1：获取反馈内容进行显示
    /// <summary>
    /// 获取反馈内容进行显示
    /// </summary>
    private void getFankui(int pageSum, int index, string where)
    {


        // The admin cookie must hold an integer id, or Int32.Parse throws before anything is
        // rendered.
        Uid = Int32.Parse(GetCookie(admin).ToString());
        System.Text.StringBuilder sb = new StringBuilder();
        System.Text.StringBuilder sbdatalist = new StringBuilder();
        sb.Append(@"<tr >");
        sb.Append(@"<th width='200' style='height: 42px'>客户</th>");
        sb.Append(@"<th width='80' style='height: 42px'>类型</th>");
        sb.Append(@"<th width='360' style='height: 42px'>内容</th>");
        sb.Append(@"<th width='80' style='height: 42px'>状态</th>");
        sb.Append(@"<th width='80' style='height: 42px'>日期</th>");
        sb.Append(@"<th width='100' style='height: 42px'>操作</th>");
        sb.Append(@"</tr>");
        Maticsoft.BLL.UserInfo userinfobll = new Maticsoft.BLL.UserInfo();
        Maticsoft.Model.UserInfo userinfomodel = new Maticsoft.Model.UserInfo();
        int j = 0;

        // Arguments are columns, filter, order (newest id first), page index, page size and table
        // name.
        Pagers p1 = DbHelperSQL.SelectByPager("*", where, "Id desc", index, pageSum, "Feedback", string.Empty, string.Empty);
        List<Maticsoft.Model.Feedback> listHeep = feedBack.DataTableToList(p1.MyData);
        foreach (Maticsoft.Model.Feedback model in listHeep)
        {
            if (j % 2 != 0)
            {
                sbdatalist.Append(@"<tr>");
            }
            else
            {
                sbdatalist.Append(@"<tr class='alt'>");
            }
            j++;
            sbdatalist.Append(@"<td width='200' style='height: 42px'>" + HttpUtility.HtmlEncode(model.title) + @"<br />" + HttpUtility.HtmlEncode(model.Contact) + @"</td>");
            //判断是否是反馈意见

            if (model.Category == "seller" )
            {
                sbdatalist.Append(@"<td width='80' style='height: 42px'>商务合作</td>");
            }
            if (model.Category == "suggest")
            {
                sbdatalist.Append(@"<td width='80' style='height: 42px'>意见反馈</td>");
            }
            sbdatalist.Append(@"<td width='360' style='height: 42px'>" + HttpUtility.HtmlEncode(model.Content) + @"</td>");
            // A non-zero User_id names the admin who handled the entry. Zero leaves the status
            // cell blank and is the only case that offers the 处理 link.
            if (model.User_id != 0)
            {
                foreach (Maticsoft.Model.UserInfo item in userinfobll.GetModelList("Id=" + model.User_id))
                {
                    sbdatalist.Append(@"<td width='80' style='height: 42px'>" + HttpUtility.HtmlEncode(item.Username) + @"</td>");
                }
            }
            else
            {

                sbdatalist.Append(@"<td width='80' style='height: 42px'>&nbsp;</td>");
            }
            sbdatalist.Append(@"<td width='80' style='height: 42px'>" + model.Create_time + @"</td>");
            if (model.User_id == 0)
            {
                // update= takes the current admin's Uid and type= takes the feedback Id, matching
                // the argument order read in OnLoad.
                sbdatalist.Append(@"<td width='100' style='height: 42px'><a href='Index_FankuiYijian.aspx?del=" + model.Id + @"'>删除</a>|<a href='Index_FankuiYijian.aspx?update=" + Uid + @"&type=" + model.Id + @"'>处理</a></td>");

            }
            else
            {
                sbdatalist.Append(@"<td width='100' style='height: 42px'><a href='Index_FankuiYijian.aspx?del=" + model.Id + @"'>删除</a></td>");
            }
            sbdatalist.Append(@"</tr>");
        }
        Literal1.Text = sb.ToString();
        Literal2.Text = sbdatalist.ToString();

    }
    #endregion

    #region 方法2：计算总条数
    /// <summary>
    /// 计算总条数
    /// </summary>
    private void pageSum(string where,int count)
    {
        AspNetPager1.PageSize = count;
        // Counts with the sql field. The only caller passes that same field as where, so the two
        // match.
        AspNetPager1.RecordCount = feedBack.GetModelList(sql).Count;
        AspNetPager1.DataBind();
    }
    #endregion

    #region 方法3：更新反馈意见
    /// <summary>
    /// 更新反馈意见
    /// </summary>
    private void updateFeedBack(int uid, int id)
    {
        feedBack.UpdateFeedBackUser(id, uid);
    }
    #endregion
}
