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

public partial class WebPage_Project_ChenggongXiangmu : tuanWeb.TeamBBasePage
{
    /// <summary>
    /// Today's date as yyyy-MM-dd.
    /// </summary>
    string dataTime = DateTime.Today.ToString("yyyy-MM-dd").ToString();

    public List<Maticsoft.Model.Team> lists = null;/// <summary>
    /// 调用前一页的查询条件
    /// </summary>
    public string sqlWhere
    {
        // With nothing saved, the list shows projects whose end time has passed and whose sold
        // count reached the minimum.
        get
        {
            if (ViewState["sqlWhere"] != null)
            {
                return ViewState["sqlWhere"].ToString();
            }
            else
                return (" End_time <GetDate() and Now_number>=Min_number");
        }
        set
        {
            ViewState["sqlWhere"] = value;
        }

    }
    public string sql = "";
    public Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
    public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();

    //复制
    private void addProject(int id)
    {
        // Copy: the loaded project is added again as a new record; a missing id leaves nothing
        // copied.
        Maticsoft.Model.Team teams2 = new Maticsoft.Model.Team();
        teams2 = teams.GetModel(id);
        if (teams2 != null)
        {
            // Autolimit that is not above zero, negatives included, is stored as 0.
            if (!(teams2.Autolimit > 0))
            {
                teams2.Autolimit = 0;
            }
            if (teams.Add(teams2) > 0)
            {
                SetSuccess("友情提示:复制成功！");
 
            }


        }
    }

    //获取已成功的团购项目
    private void getProjectChenggong()
    {
        // Saved with the filter suffix included, so a request carrying pagenum can restore the
        // same condition into sqlWhere.
        Session["sql"] = sqlWhere + sql;

        int record = 0;
        StringBuilder s = new StringBuilder();
        s.Append("<tr >");
        s.Append("<th width='40' style='height: 42px'>ID</th>");
        s.Append("<th width='400' style='height: 42px'>项目名称</th>");
        s.Append("<th width='80' nowrap style='height: 42px'>类别</th>");
        s.Append("<th width='80' nowrap style='height: 42px'>排序</th>");
        s.Append("<th width='100' style='height: 42px'>日期</th>");
        s.Append("<th width='50' style='height: 42px'>成交</th>");
        s.Append("<th width='60' nowrap style='height: 42px'>价格</th>");
        s.Append("<th width='60' nowrap style='height: 42px'>操作</th>");
        s.Append("</tr>");
        StringBuilder sb = new StringBuilder();
        Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
        Maticsoft.Model.Category category2 = new Maticsoft.Model.Category();
        List<Maticsoft.Model.Team> teamlist = new List<Maticsoft.Model.Team>();

        // The pager supplies page size and index; record receives the total row count for the
        // pager.
        teamlist = teams.SearchTeam(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by id desc", sqlWhere + sql, out record);
        AspNetPager1.RecordCount = record;
        // Stored so each delete link carries the page being viewed.
        pages = AspNetPager1.CurrentPageIndex;
        int i = 0;
        foreach (var team in teamlist)
        {

                // Rows alternate starting with class 'alt' on the first row (i = 0).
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
                category2 = category.GetModel(team.Group_id);
                if (category2 != null)
                {
                    sb.Append("<td nowrap>" + category2.Name + "<br/>" + "</td>");
                }
                else
                {

                    sb.Append("<td nowrap>" + "&nbsp;" + "<br/>" + "</td>");
                }


                sb.Append("<td>" + team.Sort_order + "</td>");

                sb.Append("<td nowrap>" + team.Begin_time + "<br/>" + team.End_time + "</td>");
                sb.Append("<td nowrap>" + team.Now_number + "/" + team.Min_number + "</td>");
                sb.Append("<td nowrap>" + "<span class='money'>¥</span>" + team.Market_price + "<br/>" + "<span class='money'>¥</span>" + team.Team_price + "</td>");
                sb.Append("<td class='op' nowrap>");
                sb.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + team.Id + "'>详情</a>｜");
                sb.Append("<a href='Project_BianjiXiangmu.aspx?id=" + team.Id + "'>编辑</a>｜");

                // The pagenum in the link makes the next load restore the condition from Session
                // and return to this page.
                sb.Append("<a href='Project_ChenggongXiangmu.aspx?remove=" + team.Id + "&pagenum=" + pages + "' ask='确定删除本项目吗？' >删除</a>|");
                sb.Append("<a href='Project_ChenggongXiangmu.aspx?add=" + team.Id + "' ask='确定复制本项目吗？'>复制</a>");
                sb.Append("</td>");
                sb.Append("</tr>");
            
        }

        Literal1.Text = s.ToString();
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
        // Copy runs only on a first request, so postbacks from a URL still carrying add do not
        // copy again.
        if (Request.QueryString["add"] != null && !IsPostBack)
        {//复制
             addProject(Convert.ToInt32(Request.QueryString["add"].ToString()));
        }

        if (Request.QueryString["team_type"] != null)
        {
            // Replaces the default condition; quotes in team_type are doubled.
            sqlWhere = "End_time <GetDate() and  Now_number>=Min_number and Team_type='" + Request.QueryString["team_type"].ToString().Replace("'", "''") + "'  ";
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
            // Kept in ViewState so paging postbacks keep the same filter until the filter button
            // is pressed again.
            ViewState["sql"] = sql;
        }
        else if (ViewState["sql"] != null)
        {
            sql = ViewState["sql"].ToString();
        }

        // Session["sql"] holds the condition saved by the previous render, filter suffix included.
        if (Request["pagenum"] != null)
        {
            sqlWhere = Session["sql"].ToString();
            pages = Convert.ToInt32(Request["pagenum"]);
        }

        // Must run last so the condition and page set above are used.
        getProjectChenggong();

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
    /// 页码改变时，重新获取数据并绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // getProjectChenggong reads the pager's current index itself, so no page is stored first.
        getProjectChenggong();
    }

    //判断能否删除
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
}
