using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using tuanWeb;
using Maticsoft.BLL;
using System.Text;
using Wuqi.Webdiyer;

/// <summary>
/// Lists project questions joined with their team title, with links to edit, reply to and delete
/// each one.
/// </summary>
public class WebPage_Index_XiangmuDabian : tuanWeb.HelpBBasePage
{
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;

    private Ask ask = new Ask();
    protected AspNetPager pager;
    private Maticsoft.BLL.Team team = new Maticsoft.BLL.Team();
    protected System.Web.UI.WebControls.TextBox txttitle;
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // On a POST the list is built here and again below. The second build overwrites both
        // literals.
        if (Request.HttpMethod == "POST")
        {
            xiangmuDabiao();
        }

        // Request["del"] also looks in form, cookie and server variables. int.Parse throws on a
        // non-numeric value, and Redirect ends the request after the delete.
        if (Request["del"] != null && Request["del"].ToString() != "")
        {
            ask.Delete(int.Parse(Request["del"].ToString()));
            SetSuccess("删除成功！");
            Response.Redirect("Index-XiangmuDabian.aspx");
        }
        xiangmuDabiao();
    }

    protected void pager_PageChanged(object sender, EventArgs e)
    {
        xiangmuDabiao();
    }

    private void xiangmuDabiao()
    {
        //搜索条件
        string sqlwhere = " 1=1 ";

        if (txttitle.Text != null && txttitle.Text != "")
        {
            // Non-numeric input shows an error and leaves the filter at " 1=1 ", so every question
            // is still listed.
            try
            {
                sqlwhere += " and  Team_id=" + Convert.ToInt32(txttitle.Text);
            }
            catch (Exception)
            {
                SetError("对不起，您输入不正确，请重新输入!");
            }
        }

        string where = sqlwhere;

        StringBuilder builder = new StringBuilder();
        //行首
        builder.Append("<tr >");
        builder.Append("<th width='260' style='height: 42px'>项目名称</th>");
        builder.Append("<th width='60' style='height: 42px'>咨询人</th>");
        builder.Append("<th width='200' style='height: 42px'>咨询时间</th>");
        builder.Append("<th width='200' style='height: 42px'>咨询</th>");
        builder.Append("<th width='200' style='height: 42px'>答复</th>");
        builder.Append("<th width='120' style='height: 42px'>操作</th>");
        builder.Append("</tr>");

        StringBuilder builder1 = new StringBuilder();
        Maticsoft.BLL.UserInfo userInfobll = new Maticsoft.BLL.UserInfo();


        // The page size here is fixed at 30 and ignores pageSize. The derived table must be
        // aliased (t) so it can be used as the paged source.
        Pagers pagers = DbHelperSQL.SelectByPager("*", where, "Create_time desc", pager.CurrentPageIndex, 30, "(SELECT  Ask.*, Team.Title FROM   Ask INNER JOIN Team ON Ask.Team_id = Team.Id)t", string.Empty, string.Empty);
        DataTable dt = pagers.MyData;

        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // The loop index starts at 0, so the first row gets the 'alt' class.
                if (i % 2 != 0)
                {
                    builder1.Append("<tr>"); //不同背景色
                }
                else
                {
                    builder1.Append("<tr class='alt'>");
                }

                // One cell is written per matching team or user. If the user row is missing, that
                // table row is one cell short.
                foreach (Maticsoft.Model.Team item in team.GetModelList("Id=" + row["Team_id"].ToString() + ""))
                {
                    builder1.Append("<td><a class=\"deal-title\" href=\"/team.aspx?id=" + row["Team_id"].ToString() + "\">" + item.Title + "</a></td>");
                }
                foreach (Maticsoft.Model.UserInfo item1 in userInfobll.GetModelList("Id=" + row["User_id"].ToString() + ""))
                {
                    builder1.Append("<td nowrap>" + HttpUtility.HtmlEncode(item1.Username) + "</td>");
                }

                builder1.Append("<td>" + row["Create_time"].ToString() + "</td>");

                builder1.Append("<td>" + HttpUtility.HtmlEncode(row["Content"].ToString()) + "</td>");
                builder1.Append("<td>" + HttpUtility.HtmlEncode(row["Comment"].ToString()) + "</td>");

                builder1.Append("<td class=\"op\" nowrap><a href='Index-XiangmuDabian_Content.aspx?Id=" + row["Id"].ToString() + "'>编缉</a>|<a href=\"/webpage/Index-XiangmuDabianEdit.aspx?id=" + row["Id"].ToString() + "\">答复</a>｜<a href=\"Index-XiangmuDabian.aspx?del=" + row["Id"].ToString() + "\" class=\"remove-record\">删除</a></td>");

                builder1.Append("</tr>");
            }
        }
        Literal1.Text = builder.ToString();
        Literal2.Text = builder1.ToString();

        // The pager total comes from the same paged query, so it follows the same filter.
        this.pager.RecordCount = pagers.TotalRecords;
    }
}
