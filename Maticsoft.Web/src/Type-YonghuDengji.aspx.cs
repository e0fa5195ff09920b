using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Text;
using Wuqi.Webdiyer;
using Maticsoft.Web.PageIndex;
using Utils;

/// <summary>
/// Lists categories in zone 'grade' with paging and delete.
/// </summary>
public class WebPage_Type_YonghuDengji : tuanWeb.SystemBBasePage
{
    protected AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Literal Literal1;
    protected Literal Literal2;
    protected Maticsoft.Web.WebPage.UserControls.Type Type1;

    private string sql = "";

    Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();

    //设置每页显示的数目
    int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    protected void AspNetPager1_PageChanging(object src, PageChangingEventArgs e)
    {
        // Skips earlier pages. With pageSize 20, page 3 excludes the first 40 grade Ids.
        sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Category where Zone='grade') ";
        type_dengji(pageSize, 10, sql);
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Reset on every request. The PageChanging handler runs after OnLoad and appends its
        // paging clause to this base.
        sql = " 1=1 and zone='grade' ";
        HeaderControl1.Select = "leibie";
        if (!IsPostBack)
        {

            //删除
            if (Request.QueryString["remove"] != null && Request.QueryString["remove"].ToString() != "")
            {
                cate.Delete(Convert.ToInt32(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                // Redirecting after a delete means a refresh does not repeat the removal. The
                // redirect ends the request before the list is built.
                Response.Redirect("Type_YonghuDengji.aspx");

            }
            type_dengji(pageSize, 10, sql);

        }

        // Runs on postbacks too. It resets the pager to page 1 and counts all grade categories.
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

    private void type_dengji(int pageSum, int index, string where)
    {

        //用此字符串Zone='分类名称'--->方便以后多用同一页面
        StringBuilder sbdiv = new StringBuilder();

        #region 表头
        sbdiv.Append("<tr >");
        sbdiv.Append("<th width='50'>ID</th>");
        sbdiv.Append("<th style='width: 250px'>中文名称</th>");
        sbdiv.Append("<th width='250'>英文名称</th>");
        sbdiv.Append("<th width='60'>首字母</th>");
        sbdiv.Append("<th width='150'>自定义分组</th>");
        sbdiv.Append("<th width='40' nowrap>导航</th>");
        sbdiv.Append("<th width='40' nowrap>排序</th>");
        sbdiv.Append("<th width='100'>操作</th>");
        sbdiv.Append("</tr>");
        #endregion

        StringBuilder sbdiv2 = new StringBuilder();
        int mod = 0;
        foreach (Maticsoft.Model.Category item in cate.GetList1(pageSum, index, where))
        {
            if (mod % 2 != 0)
            {
                sbdiv2.Append("<tr>");
            }
            else
            {
                sbdiv2.Append("<tr class='alt'>");
            }
            mod++;
            sbdiv2.Append("<td>" + item.Id + "</td>");
            sbdiv2.Append("<td>" + item.Name + "</td>");
            sbdiv2.Append("<td>" + item.Ename + "</td>");
            sbdiv2.Append("<td>" + item.Letter + "</td>");
            sbdiv2.Append("<td>" + item.Czone + "</td>");
            if (item.Display == "Y")
                sbdiv2.Append("<td>显示</td>");
            else
                sbdiv2.Append("<td>隐藏</td>");
            sbdiv2.Append("<td>" + item.Sort_order + "</td>");
            sbdiv2.Append("<td class='op'>");
            sbdiv2.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + item.Zone + "&update=" + item.Id + "'>编辑</a>｜");
            sbdiv2.Append("<a href='Type_YonghuDengji.aspx?remove=" + item.Id + "'>删除</a>");
            sbdiv2.Append("</td>");
            sbdiv2.Append("</tr>");

        }

        Literal1.Text = sbdiv.ToString();
        Literal2.Text = sbdiv2.ToString();

    }
}
