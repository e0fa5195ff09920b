using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using tuanWeb;

/// <summary>
/// Lists failed projects: End_time has passed while Now_number is still below Min_number.
/// </summary>
public class WebPage_Project_ShibaiXiangmu : TeamBBasePage
{
    #region 控件
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Literal Literal1;
    protected Literal Literal2;
    protected Maticsoft.Web.WebPage.UserControls.Project Project1;
    protected tuan.Web.UserControls.uc_TeamTitle uc_TeamTitle1;
    #endregion

    #region 变量定义
    private string dataTime = DateTime.Today.ToString("yyyy-MM-dd").ToString();
    /// <summary>
    /// 项目失败
    /// </summary>
    public string sql = "";
    public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
    public Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
    #endregion

    #region 属性
    /// <summary>
    /// 保存分页数值
    /// </summary>
    public int pages { get { return (this.ViewState["pages"] != null) ? Convert.ToInt32(this.ViewState["pages"].ToString()) : 1; } set { this.ViewState["pages"] = value; } }
    /// <summary>
    /// Default when ViewState holds nothing yet. It must stay a bare condition, because the sql
    /// filter appended to it starts with " and ".
    /// </summary>
    public string sqlWhere { get { return (this.ViewState["sqlWhere"] != null) ? this.ViewState["sqlWhere"].ToString() : " End_time <GetDate() and  Now_number < Min_number"; } set { this.ViewState["sqlWhere"] = value; } }
    #endregion

    #region 事件：页面加载时

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "program";
        // remove runs on every request that carries it, postbacks included. add runs only when the
        // page is not a postback, so a postback does not add another copy.
        if (Request.QueryString["remove"] != null)
        {
            delProject(Int32.Parse(Request.QueryString["remove"].ToString()));
        }
        if (Request.QueryString["add"] != null && !IsPostBack)
        {
            addProject(Convert.ToInt32(Request.QueryString["add"].ToString()));
        }
        if (Request.QueryString["team_type"] != null)
        {
            // Quotes are doubled so the posted type stays inside its SQL string literal.
            sqlWhere = "End_time <GetDate() and Now_number < Min_number and Team_type='" + Request.QueryString["team_type"].ToString().Replace("'", "''") + "'  ";
        }
        if (Request["btnselect"] == "筛选")
        {
            if (uc_TeamTitle1.Title != "" && uc_TeamTitle1.Id != "")
            {
                sql = " and Title like '%" + uc_TeamTitle1.Title.Replace("'", "''") + "%' and Id=" + Convert.ToInt32(uc_TeamTitle1.Id) + " ";               
            }
            else if (uc_TeamTitle1.Title != "")
            {
                sql = " and Title like '%" + uc_TeamTitle1.Title.Replace("'", "''") + "%' ";
            }
            else if (uc_TeamTitle1.Id != "")
            {
                sql = " and Id=" + Convert.ToInt32(uc_TeamTitle1.Id) + " ";
            }
        }
        else if (IsPostBack && ViewState["sqlFilter"] != null)
        {
            sql = ViewState["sqlFilter"].ToString();
        }
        // Stored on every request, so a request that sets no filter stores an empty one.
        ViewState["sqlFilter"] = sql;
        // pagenum arrives from the delete link. The condition saved in Session by the last listing
        // is taken back, so the list shown after a delete keeps its filter.
        if (Request["pagenum"] != null)
        {
            sqlWhere = Session["sql"].ToString();
            pages = Convert.ToInt32(Request["pagenum"]);
        }
        getShibieXiangmu();
    }

    #endregion

    #region 方法1：获取失败项目
    /// <summary>
    /// 获取失败项目
    /// </summary>
    private void getShibieXiangmu()
    {
        // Saved before querying so that a later request carrying pagenum can restore the same
        // condition.
        Session["sql"] = sqlWhere + sql;
        int num;
        System.Text.StringBuilder sb = new StringBuilder();
        sb.Append(@"<tr>");
        sb.Append(@"<th width='40'>ID</th>");
        sb.Append(@"<th width='400'>项目名称</th>");
        sb.Append(@"<th width='80' nowrap>类别</th>");
        sb.Append(@"<th width='80' nowrap>排序</th>");
        sb.Append(@"<th width='100'>日期</th>");
        sb.Append(@"<th width='50'>成交</th>");
        sb.Append(@"<th width='60' nowrap>价格</th>");
        sb.Append(@"<th width='140'>操作</th>");
        sb.Append(@"</tr>");
        StringBuilder sbdatalist = new StringBuilder();

        Maticsoft.BLL.Category categorybll = new Maticsoft.BLL.Category();
        Maticsoft.Model.Category category = new Maticsoft.Model.Category();
        List<Maticsoft.Model.Team> listTeam = new List<Maticsoft.Model.Team>();
        listTeam = teams.SearchTeam(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Id desc", sqlWhere + sql, out num);
        AspNetPager1.RecordCount = num;
        // The current page is remembered so that delete links return to it.
        pages = AspNetPager1.CurrentPageIndex;
        int j = 0;
        foreach (Maticsoft.Model.Team model in listTeam)
        {
            // Rows alternate, and the first row (j = 0) gets class 'alt'.
            if (j % 2 != 0)
            {
                sbdatalist.Append(@"<tr>");
            }
            else
            {
                sbdatalist.Append(@"<tr class='alt'>");
            }
            j++;
            sbdatalist.Append(@"<td>" + model.Id + "</a></td>");
            // Team types other than these three write no title cell.
            if (model.Team_type == "normal")
            {
                sbdatalist.Append("<td>[团购]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
            }
            else if (model.Team_type == "seconds")
            {
                sbdatalist.Append("<td>[秒杀]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
            }
            else if (model.Team_type == "goods")
            {
                sbdatalist.Append("<td>[热销]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
            }
            category = categorybll.GetModel(model.Group_id);
            if (category != null)
            {
                sbdatalist.Append(@"<td nowrap>" + category.Name + @"<br/></td>");
            }
            else
            {
                sbdatalist.Append(@"<td nowrap>&nbsp;<br/></td>");
            }
            sbdatalist.Append(@"<td>" + model.Sort_order + @"</td>");
            sbdatalist.Append(@"<td nowrap>" + model.Begin_time + @"<br/>" + model.End_time + "</td>");
            sbdatalist.Append(@"<td nowrap>" + model.Now_number + @"/" + model.Min_number + @"</td>");
            sbdatalist.Append(@"<td nowrap><span class='money'>¥</span>" + model.Market_price + "<br/><span class='money'>¥</span>" + model.Team_price + @"</td>");
            sbdatalist.Append(@"<td class='op' nowrap>");
            sbdatalist.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + model.Id + "'>详情</a>｜");
            sbdatalist.Append("<a href='Project_BianjiXiangmu.aspx?id=" + model.Id + "'>编辑</a>｜");
            sbdatalist.Append("<a href='Project_ShibaiXiangmu.aspx?remove=" + model.Id + "&pagenum=" + pages + "' ask='确定删除本项目吗？' >删除</a>|");
            sbdatalist.Append("<a href='Project_ShibaiXiangmu.aspx?add=" + model.Id + "' ask='确定复制本项目吗？'>复制</a>");
            sbdatalist.Append("</td>");
            sbdatalist.Append(@"</tr>");
        }
        Literal1.Text = sb.ToString();
        Literal2.Text = sbdatalist.ToString();
    }
    #endregion

    #region 方法2：删除项目
    /// <summary>
    /// 删除项目
    /// </summary>
    private void delProject(int id)
    {
        // A project that has any paid order cannot be deleted, whether the order matches it by
        // Team_id or through an orderdetail line.
        if (isExist(id))
        {
            SetError("项目已成交，不能删除,删除失败");
            return;
        }
        else
        {
            teams.Delete(id);
            SetSuccess("删除成功");
        }
    }

    #endregion

    #region 方法3: 判断项目是否已成交
    /// <summary>
    /// 判断项目是否已成交
    /// </summary>
    public bool isExist(int id)
    {
        bool flag = false;
        // This query covers orders linked through orderdetail. The GetModelList check below covers
        // orders whose own Team_id matches.
        DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query("select o.*,d.id from orderdetail as d,[Order] as o where d.Teamid='" + id + "' and d.Order_id=o.Id and o.State='pay'");
        if (order.GetModelList("Team_id=" + id + " and State='pay'").Count > 0 || ds.Tables[0].Rows.Count > 0)
        {
            flag = true;
        }
        return flag;
    }
    #endregion

    #region 复制项目
    /// <summary>
    /// 复制项目
    /// </summary>
    private void addProject(int id)
    {
        Maticsoft.Model.Team TeamModel = new Maticsoft.Model.Team();
        TeamModel = teams.GetModel(id);
        if (TeamModel != null)
        {
            // A negative, zero or unset Autolimit becomes 0 on the copy.
            if (!(TeamModel.Autolimit > 0))
            {
                TeamModel.Autolimit = 0;
            }
            // No message is shown when Add returns 0 or less.
            if (teams.Add(TeamModel) > 0)
            {
                SetSuccess("友情提示:复制成功！");
            }
        }
    }
    #endregion

    #region 事件：页数切换的时候触发
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getShibieXiangmu();
    }
    #endregion
}
