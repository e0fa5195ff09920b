using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.Model;

public partial class WebPage_Project_DangqianXiangmu : tuanWeb.TeamBBasePage
{
    string dataTime = DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>
    /// 调用前一页的查询条件
    /// </summary>
    public string sqlWhere
    {
        // With nothing saved, the list shows projects whose start has passed and whose end has
        // not.
        get
        {
            if (ViewState["sqlWhere"] != null)
            {
                return ViewState["sqlWhere"].ToString();
            }
            else
                return (" End_time >=GetDate() and Begin_time <=GetDate() ");
        }
        set
        {
            ViewState["sqlWhere"] = value;
        }

    }
    public int pagenum = 0;
    public string sql = "";
    public Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();

    //获取正在进行中的团购项目
    private void getDangqian()
    {


        // Saved with the filter suffix included for requests carrying pagenum.
        Session["sql"] = sqlWhere + sql;
        Literal1.Text = "<tr >" +
                                      "<th width='40'>ID</th>" +
                                      "<th width='400'>项目名称</th>" +
                                      "<th width='80' nowrap>类别</th>" +
                                      "<th width='80' nowrap>排序</th>" +
                                      "<th width='100'>日期</th>" +
                                      "<th width='50'>成交</th>" +
                                      "<th width='60' nowrap>价格</th>" +
                                      "<th width='140'>操作</th>" +
                                  "</tr>";
        // 获取分页数据
        int record = 0;
        StringBuilder sb = new StringBuilder();
        Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
        List<Maticsoft.Model.Team> teamlist = new List<Maticsoft.Model.Team>();

        // Uses the pages property, not the pager index; PageChanged copies the index into pages
        // first.
        teamlist = teams.SearchTeam(AspNetPager1.PageSize, pages, "*", "order by Sort_order desc,begin_time desc,id desc", sqlWhere + sql, out record);

        AspNetPager1.RecordCount = record;
        int i = 0;
        foreach (var team in teamlist)
        {


            // Rows alternate starting with class 'alt' on the first row.
            if (i % 2 != 0)
            {
                sb.Append("<tr>");
            }
            else
            {
                sb.Append("<tr class='alt'>");
            }
            i++;

            sb.Append("<td>" + team.Id + "</a></td>");

            if (team.Team_type == "normal")
            {
                sb.Append("<td>[团购]	<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
            }
            else if (team.Team_type == "seconds")
            {
                sb.Append("<td>[秒杀]	<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
            }
            else if (team.Team_type == "goods")
            {
                sb.Append("<td>[热销]	<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a></td>");
            }
            // Both ids zero gives a blank cell; otherwise city names, a line break, then group
            // names from Category lookups by id.
            if (team.Group_id == 0 && team.City_id == 0)
            {
                sb.Append("<td nowrap>" + "&nbsp;" + "<br/>" + "</td>");
            }
            else
            {
                sb.Append("<td nowrap>");
                foreach (var lt in category.GetModelList("Id='" + team.City_id + "'"))
                {
                    sb.Append(lt.Name);
                }
                sb.Append("<br/>");
                foreach (var lt in category.GetModelList("Id='" + team.Group_id + "'"))
                {
                    sb.Append(lt.Name);
                }
                sb.Append("</td>");
            }
            sb.Append("<td>" + team.Sort_order + "</td>");
            sb.Append("<td nowrap>" + team.Begin_time + "<br/>" + team.End_time + "</td>");
            sb.Append("<td nowrap>" + team.Now_number + "/" + team.Min_number + "</td>");
            sb.Append("<td nowrap>" + "<span class='money'>¥</span>" + team.Market_price + "<br/>" + "<span class='money'>¥</span>" + team.Team_price + "</td>");
            sb.Append("<td class='op' nowrap>");
            sb.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + team.Id + "'>详情</a>｜");
            sb.Append("<a href='Project_BianjiXiangmu.aspx?id=" + team.Id + "'>编辑</a>｜");
            // The delete link carries the current page so the next load can restore it.
            sb.Append("<a href='Project_DangqianXiangmu.aspx?remove=" + team.Id + "&pagenum=" + pages + "'  ask='确定删除本项目吗？' >删除</a>|");
            sb.Append("<a href='Project_DangqianXiangmu.aspx?add=" + team.Id + "' ask='确定复制本项目吗？'>复制</a>");
            sb.Append("</td>");
            sb.Append("</tr>");
        }

        Literal2.Text = sb.ToString();


    }
    //删除项目
    private void delProject(int id)
    {
        // A project with any paid order is never deleted.
        if (isExist(id))
        {

            SetError("项目已成交，不能删除,删除失败");
        }
        else
        {
            teams.Delete(id);
            SetSuccess("删除成功");
        }
    }
    // 复制
    public void AddTeam(int teamid)
    {

        // The loaded project is added again as a new record; Autolimit not above zero is stored as
        // 0.
        teamodel = teams.GetModel(teamid);
        if (!(teamodel.Autolimit > 0))
        {
            teamodel.Autolimit = 0;
        }
        teams.Add(teamodel);
        SetSuccess("友情提示：复制成功");
    }
    //页面加载
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        HeaderControl1.Select = "program";

        // Removal runs before the list is built, so the rendered page already omits a deleted
        // project.
        if (Request.QueryString["remove"] != null)
        {
            delProject(int.Parse(Request.QueryString["remove"].ToString()));
        }
        if (Request.QueryString["team_type"] != null)
        {
            // Replaces the default condition with the same time window plus the escaped team type.
            sqlWhere = "End_time >=GetDate() and Begin_time <=GetDate() and  Team_type='" + Request.QueryString["team_type"].ToString().Replace("'", "''") + "' ";
        }
        if (Request["btnselect"] == "筛选")//筛选功能
        {
            if (uc_TeamTitle1.Title != "" && uc_TeamTitle1.Id != "")
            {
                //搜索项目名称
                sql = " and Title like '%" + EscapeSql(uc_TeamTitle1.Title) + "%' and Id=" + ToSafeId(uc_TeamTitle1.Id) + " ";

            }
            else if (uc_TeamTitle1.Title != "")
            {
                //搜索项目名称
                sql = " and Title like '%" + EscapeSql(uc_TeamTitle1.Title) + "%' ";
            }
            else if (uc_TeamTitle1.Id != "")
            {
                //搜索项目编号
                sql = " and Id=" + ToSafeId(uc_TeamTitle1.Id) + " ";
            }
            // Kept in ViewState so paging postbacks keep the filter.
            ViewState["sql"] = sql;
        }
        else if (ViewState["sql"] != null)
        {
            sql = ViewState["sql"].ToString();
        }
        // Copy runs only on a first request and before the list is built, so the new copy appears
        // in this render.
        if (Request["add"] != null && !IsPostBack)
        {
            AddTeam(Convert.ToInt32(Request["add"]));
        }

        // Restores the condition saved by the previous render, filter suffix included.
        if (Request["pagenum"] != null)
        {
            sqlWhere = Session["sql"].ToString();
            pages = Convert.ToInt32(Request["pagenum"]);
        }
        getDangqian();

    }

    /// <summary>
    /// 当前页码(用于页面handler处理请求)
    /// </summary>
    public int pages
    {
        get
        {
            if (ViewState["pages"] != null)
            {
                return Convert.ToInt32(ViewState["pages"].ToString());
            }
            else
                return 1;
        }
        set
        {
            ViewState["pages"] = value;
        }
    }

    /// <summary>
    /// 页码改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Must be set before rendering because getDangqian reads pages.
        pages = AspNetPager1.CurrentPageIndex;
        getDangqian();
    }
    //判断是否有团购成功的记录
    public bool isExist(int id)
    {

        bool tag = false;
        DataSet ds = DbHelperSQL.Query("select o.*,d.id from orderdetail as d,[Order] as o where d.Teamid='" + id + "' and d.Order_id=o.Id and o.State='pay'");
        if (order.GetModelList("Team_id=" + id + " and State='pay'").Count > 0 || ds.Tables[0].Rows.Count > 0)
        {
            tag = true;
        }
        return tag;
    }

    //转义查询文本中的单引号
    private static string EscapeSql(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    //转换项目编号
    private static int ToSafeId(string value)
    {
        int id;
        int.TryParse(value, out id);
        return id;
    }


    public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
    public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
}
