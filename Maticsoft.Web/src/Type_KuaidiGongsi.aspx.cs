using tuanWeb;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Text;
using Maticsoft.Web;

using Wuqi.Webdiyer;
using System;
public partial class WebPage_Type_KuaidiGongsi : SystemBBasePage
{
    protected Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
    /// <summary>
    /// Base filter for the express zone. The leading "1=1" lets every later clause be appended as "
    /// and ...".
    /// </summary>
    protected string sql = " 1=1 and zone='express' ";
    /// <summary>
    /// Rows per page come from the shared PageIndex setting, so every paged list that reads it
    /// changes together.
    /// </summary>
    protected int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
    {
        // Page-change events run after OnLoad, so this render replaces the page-1 grid OnLoad
        // drew. Earlier pages are skipped by excluding the first (NewPageIndex - 1) * pageSize
        // Ids. With a page size of 20, page 3 excludes "top 40".
        sql += " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Category where Zone='express') ";
        getNewType(pageSize, 10, sql);
    }

    /// <summary>
    /// 获取表格数据列表
    /// </summary>
    /// <param name="pageSum"></param>
    /// <param name="pageIndex"></param>
    /// <param name="where"></param>
    protected virtual void getNewType(int pageSum, int pageIndex, string where)
    {
        System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
        sb1.Append("<tr >");
        sb1.Append("<th width='50'>ID</th>");
        sb1.Append("<th width='150'>中文名称</th>");
        sb1.Append("<th width='150'>英文名称</th>");
        sb1.Append("<th width='60'>首字母</th>");
        sb1.Append("<th width='100'>自定义分组</th>");
        sb1.Append("<th width='40' >导航</th>");
        sb1.Append("<th width='40'>排序</th>");
        sb1.Append("<th width='250'>操作</th>");
        sb1.Append("</tr>");
        Literal1.Text = sb1.ToString();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Row counter for striping. Row 0 gets class 'alt', so the first data row is always
        // shaded.
        int i = 0;
        foreach (Maticsoft.Model.Category model in cate.GetList1(pageSum, pageIndex, where))
        {
            //如果i对2求余为ji数则为偶数行
            if (i % 2 != 0)
            {
                sb.Append("<tr>");
            }
            else
            {
                sb.Append("<tr class='alt'>");
            }
            i++;
            sb.Append("<td>" + model.Id + "</td>");
            sb.Append("<td>" + model.Name + "</td>");
            sb.Append("<td>" + model.Ename + "</td>");
            sb.Append("<td>" + model.Letter + "</td>");
            sb.Append("<td>" + model.Czone + "</td>");
            // Only the exact value "Y" shows as visible. Any other value, including null, renders
            // as hidden.
            if (model.Display == "Y")
            {
                sb.Append("<td>显示</td>");
            }
            else
            {
                sb.Append("<td>隐藏</td>");
            }
            sb.Append("<td>" + model.Sort_order + "</td>");
            sb.Append("<td class='op'>");
            sb.Append("<a class='ajaxlink' href=\"/ajax/manage.aspx?action=freight&id=" + model.Id + "\">运费价格</a>｜");
            sb.Append("<a class='ajaxlink' href=\"/ajax/manage.aspx?action=nocitysview&id=" + model.Id + "\">未送达区域设置</a>｜");
            sb.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + model.Zone + "&update=" + model.Id + "'>编辑</a>｜");
            // The delete link is handled by OnLoad through the "remove" query value.
            sb.Append("<a href='Type_KuaidiGongsi.aspx?remove=" + model.Id + "'>删除</a>");
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        Literal2.Text = sb.ToString();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        logistics1.SetType(4);
        HeaderControl1.Select = "fuwu";
        // A "remove" value that is not an integer makes Convert.ToInt32 throw before anything is
        // deleted.
        if (Request.QueryString["remove"] != null && Request.QueryString["remove"].ToString() != "")
        {

            cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
            SetSuccess("删除成功");
            // Redirecting with endResponse true stops the request here. The new URL has no
            // "remove" value, so a browser refresh cannot delete again.
            Response.Redirect("Type_KuaidiGongsi.aspx", true);
        }
        getNewType(pageSize, 10, sql);
        pageSum(sql, pageSize);
    }

    /// <summary>
    /// count is the page size. The record total loads the full matching list only to take its
    /// Count.
    /// </summary>
    private void pageSum(string where, int count)
    {
        this.AspNetPager1.AlwaysShow = true;
        // Every load resets the pager to page 1.
        this.AspNetPager1.CurrentPageIndex = 1;
        this.AspNetPager1.PageSize = count;
        this.AspNetPager1.RecordCount = cate.GetModelList(where).Count;
        this.AspNetPager1.DataBind();
    }
}
