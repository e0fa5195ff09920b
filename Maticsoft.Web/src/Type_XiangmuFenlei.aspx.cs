using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using System.Text;
using Maticsoft.Web;

public partial class WebPage_Type_XiangmuFenlei : tuanWeb.SystemBBasePage
{
    Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
    /// <summary>
    /// Empty until OnLoad sets the group-zone filter, which happens before any page-change handler
    /// reads it.
    /// </summary>
    string sql = "";
    int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        // Excludes the Ids of all earlier pages. Page 2 with 15 rows per page excludes "top 15".
        sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Category where Zone='group') ";
        getTypeFenlei(pageSize, 10, sql);
    }

    /// <summary>
    /// ///获取团购分类
    /// </summary>
    private void getTypeFenlei(int pageSum, int index, string where)
    {
        StringBuilder sb1 = new StringBuilder();
        sb1.Append("<tr >");
        sb1.Append("<th width='50'>ID</th>");
        sb1.Append("<th width='250'>中文名称</th>");
        sb1.Append("<th width='250'>英文名称</th>");
        sb1.Append("<th width='60'>首字母</th>");
        sb1.Append("<th width='150'>自定义分组</th>");
        sb1.Append("<th width='40' nowrap>导航</th>");
        sb1.Append("<th width='40' nowrap>排序</th>");
        sb1.Append("<th width='100'>操作</th>");
        sb1.Append("</tr>");

        StringBuilder sb2 = new StringBuilder();
        int fontChange = 0;
        foreach (Category category in cate.GetList1(pageSum, index, where))
        {
            // An even counter gives class 'alt', so striping starts with a shaded first row.
            if (fontChange % 2 != 0)
            {
                sb2.Append("<tr>");

            }
            else
            {
                sb2.Append("<tr class='alt'>");
            }
            fontChange++;
            sb2.Append("<td>" + category.Id + "</td>");
            sb2.Append("<td>" + category.Name + "</td>");
            sb2.Append("<td>" + category.Ename + "</td>");
            sb2.Append("<td>" + category.Letter + "</td>");
            sb2.Append("<td>" + category.Czone + "</td>");
            if (category.Display == "Y")
            {
                sb2.Append("<td>显示</td>");
            }
            else
            {
                sb2.Append("<td>隐藏</td>");
            }
            sb2.Append("<td>" + category.Sort_order + "</td>");
            sb2.Append("<td class='op'>");
            sb2.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + category.Zone + "&update=" + category.Id + "'>编辑</a>｜");
            sb2.Append("<a href='Type_XiangmuFenlei.aspx?remove=" + category.Id + "'>删除</a>");
            sb2.Append("</td>");
            sb2.Append("</tr>");
        }
        Literal1.Text = sb1.ToString();
        Literal2.Text = sb2.ToString();
    }



    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Rebuilt on every load, so a postback never inherits clauses appended by an earlier page
        // change.
        sql = " 1=1 and zone='group' ";
        HeaderControl1.Select = "leibie";
        // The grid is drawn here only on the first request. Postbacks rely on the page-change
        // handler or the literal's saved state.
        if (!IsPostBack)
        {
            if (Request.QueryString["remove"] != null && Request.QueryString["remove"].ToString() != "")
            {
                cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                // Response.Redirect(url) ends the response, so the grid below is not built for the
                // delete request.
                Response.Redirect("Type_XiangmuFenlei.aspx");
            }

            getTypeFenlei(pageSize, 10, sql);
        }

        // Runs on every request, including postbacks, so the record count and page size are
        // refreshed each time.
        pageSum(sql, pageSize);

    }

    private void pageSum(string where, int count)
    {
        AspNetPager1.AlwaysShow = true;
        AspNetPager1.CurrentPageIndex = 1;
        AspNetPager1.PageSize = count;
        AspNetPager1.RecordCount = cate.GetModelList(where).Count;
        AspNetPager1.DataBind();
    }
}
