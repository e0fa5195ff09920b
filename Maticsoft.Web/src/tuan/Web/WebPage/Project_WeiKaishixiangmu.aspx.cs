using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;


namespace tuan.Web.WebPage
{
    /// <summary>
    /// 未开始项目
    /// </summary>
    public partial class Project_WeiKaishixiangmu : tuanWeb.TeamBBasePage
    {
        /// <summary>
        /// 获取当前时间
        /// </summary>
        private string dataTime = System.DateTime.Today.ToString("yyyy-MM-dd");
        /// <summary>
        /// order类
        /// </summary>
        public Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
        /// <summary>
        /// Current pager page, kept in ViewState; 1 when unset.
        /// </summary>
        public int pages
        {
            get
            {
                if (this.ViewState["pages"] != null)
                {
                    return Convert.ToInt32(this.ViewState["pages"].ToString());
                }
                else
                    return 1;
            }
            set
            {
                this.ViewState["pages"] = value;
            }
        }
        /// <summary>
        /// Defaults to teams whose Begin_time is still in the future; getDangqian always appends
        /// sql to it.
        /// </summary>
        public string sqlWhere
        {
            get
            {
                if (this.ViewState["sqlWhere"] != null)
                {
                    return this.ViewState["sqlWhere"].ToString();
                }
                else
                    return " Begin_time >GetDate()";
            }
            set
            {
                this.ViewState["sqlWhere"] = value;
            }
        }
        /// <summary>
        /// 页面加载函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.HeaderControl1.Select = "program";
            // Checked on every request carrying remove, postbacks included; the delete link also
            // carries pagenum so the list reopens on the same page.
            if (Request.QueryString["remove"] != null)//点击删除时 删除项目
            {
                delProject(int.Parse(Request.QueryString["remove"].ToString()));
            }
            // Only on the first GET, so later postbacks to the same URL, such as paging, do not
            // copy the team again.
            if (Request.QueryString["add"] != null && !IsPostBack)//点击复制时 复制一个新的项目
            {
                addProject(Convert.ToInt32(Request.QueryString["add"].ToString()));
            }
            // Replaces the whole filter but keeps the not-yet-started condition; quotes in
            // team_type are doubled.
            if (Request.QueryString["team_type"] != null)
            {
                sqlWhere = "Begin_time >GetDate() and  Team_type='" + Request.QueryString["team_type"].ToString().Replace("'", "''") + "' ";
            }
            // The submit button's value identifies the filter action; the built sql is kept in
            // ViewState so later postbacks keep the filter.
            if (Request["btnselect"] == "筛选")
            {
                string title = uc_TeamTitle1.Title == null ? null : uc_TeamTitle1.Title.Replace("'", "''");
                if (uc_TeamTitle1.Title != "" && uc_TeamTitle1.Id != "")
                    sql = " and Title like '%" + title + "%' and Id=" + Utils.Helper.GetInt(uc_TeamTitle1.Id, 0) + " ";
                else if (uc_TeamTitle1.Title != "")
                    sql = " and Title like '%" + title + "%' ";
                else if (uc_TeamTitle1.Id != "")
                    sql = " and Id=" + Utils.Helper.GetInt(uc_TeamTitle1.Id, 0) + " ";
                ViewState["sql"] = sql;
            }
            else if (ViewState["sql"] != null)
            {
                sql = ViewState["sql"].ToString();
            }

            // Session["sql"] holds the filter written by the last getDangqian; a request with
            // pagenum restores it and opens that page.
            if (Request["pagenum"] != null)
            {
                sqlWhere = Session["sql"].ToString();
                pages = Convert.ToInt32(Request["pagenum"]);
            }
            getDangqian();
        }


        public string sql = "";
        public Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
        /// <summary>
        /// Runs after OnLoad has rendered with the old page, so the list is built a second time for
        /// the new one.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            pages = AspNetPager1.CurrentPageIndex;
            getDangqian();
        }

        /// <summary>
        /// 判断项目是否已经成交
        /// </summary>
        /// <param name="id">项目id</param>
        /// <returns></returns>
        public Boolean isExist(int id)
        {
            Boolean obj = false;
            DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query("select o.*,d.id from orderdetail as d,[Order] as o where d.Teamid='" + id + "' and d.Order_id=o.Id and o.State='pay'");
            if (order.GetModelList("Team_id=" + id + " and State='pay'").Count > 0 || ds.Tables[0].Rows.Count > 0)
            {
                obj = true;
            }
            return obj;
        }
        /// <summary>
        ///删除项目
        /// </summary>
        /// <param name="id">项目Id</param>
        private void delProject(int id)
        {
            // Teams with a paid order are kept; only unsold ones are removed.
            if (isExist(id)) //判断项目是否已经有人购买
            {
                SetError("项目已成交，不能删除,删除失败");
            }
            else
            {
                teams.Delete(id);
                SetSuccess("删除成功");
            }
        }

        /// <summary>
        /// 复制项目
        /// </summary>
        /// <param name="id">项目Id</param>
        private void addProject(int id)
        {
            // Adds a copy of the stored team; the success message appears only when Add returns a
            // positive value, and nothing is reported otherwise.
            Maticsoft.Model.Team model = new Maticsoft.Model.Team();
            model = teams.GetModel(id);
            if (model != null)
            {
                // Zero or negative Autolimit is stored as 0, e.g. -5 becomes 0.
                if (model.Autolimit > 0)
                {
                }
                else
                {
                    model.Autolimit = 0;
                }
                if (teams.Add(model) > 0)
                {
                    SetSuccess("友情提示:复制成功！");
                }
            }
        }
        /// <summary>
        /// 显示未开始项目
        /// </summary>
        private void getDangqian()
        {
            // Stores the full filter, base condition plus sql, for the pagenum round trip.
            Session["sql"] = sqlWhere + sql;
            //表头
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
            int TCount = 0;
            StringBuilder mess = new StringBuilder();
            Maticsoft.BLL.Category tClass = new Maticsoft.BLL.Category();
            List<Maticsoft.Model.Team> list = new List<Maticsoft.Model.Team>();

            // Highest Sort_order first, then newest Id; TCount receives the total for the pager.
            list = teams.SearchTeam(AspNetPager1.PageSize, pages, "*", "order by Sort_order desc,id desc", sqlWhere + sql, out TCount);
            AspNetPager1.RecordCount = TCount;
            int i = 0;
            foreach (Maticsoft.Model.Team model in list)
            {
                // The first row and every other one after it get the 'alt' class.
                if (i % 2 != 0)
                {
                    mess.Append("<tr>");
                }
                else
                {
                    mess.Append("<tr class='alt'>");
                }
                i++;

                mess.Append("<td>" + model.Id + "</a></td>");
                if (model.Team_type == "normal")
                {
                    mess.Append("<td>[团购]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
                }
                else if (model.Team_type == "seconds")
                {
                    mess.Append("<td>[秒杀]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
                }
                else if (model.Team_type == "goods")
                {
                    mess.Append("<td>[热销]\t<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "</a></td>");
                }

                // With both ids 0 the cell is blank; otherwise the city name goes on the first
                // line and the group name on the second, each empty if no category matches.
                if (model.Group_id == 0 && model.City_id == 0)
                {
                    mess.Append("<td nowrap>&nbsp;<br/></td>");
                }
                else
                {
                    mess.Append("<td nowrap>");
                    foreach (Maticsoft.Model.Category cate in tClass.GetModelList("Id='" + model.City_id + "'"))
                    {
                        mess.Append(cate.Name);
                    }
                    mess.Append("<br/>");
                    foreach (Maticsoft.Model.Category catecity in tClass.GetModelList("Id='" + model.Group_id + "'"))
                    {
                        mess.Append(catecity.Name);
                    }
                    mess.Append("</td>");
                }

                mess.Append("<td>" + model.Sort_order + "</td>");
                mess.Append("<td nowrap>" + model.Begin_time + "<br/>" + model.End_time + "</td>");

                // Now_number over Min_number, e.g. 12/50.
                mess.Append("<td nowrap>" + model.Now_number + "/" + model.Min_number + "</td>");
                mess.Append("<td nowrap><span class='money'>¥</span>" + model.Market_price + "<br/><span class='money'>¥</span>" + model.Team_price + "</td>");
                mess.Append("<td class='op' nowrap>");
                mess.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=teamdetail&id=" + model.Id + "'>详情</a>｜");
                mess.Append("<a href='Project_BianjiXiangmu.aspx?id=" + model.Id + "'>编辑</a>｜");
                mess.Append("<a href='Project_WeiKaishixiangmu.aspx?remove=" + model.Id + "&pagenum=" + pages + "'  ask='确定删除本项目吗？' >删除</a>|");
                mess.Append("<a href='Project_WeiKaishixiangmu.aspx?add=" + model.Id + "' ask='确定复制本项目吗？'>复制</a>");
                mess.Append("</td>");
                mess.Append("</tr>");
            }
            Literal2.Text = mess.ToString();
        }
    }
}
