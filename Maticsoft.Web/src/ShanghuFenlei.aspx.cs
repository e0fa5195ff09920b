using System;
using System.Linq;
using System.Text;
using Maticsoft.Model;
using tuanWeb;
using Maticsoft.BLL;
using System.Collections.Generic;
using Maticsoft.Web.PageIndex;

/// <summary>
/// Lists categories in zone 'partner' with paging and delete.
/// </summary>
public class WebPage_Type_ShanghuFenlei : SystemBBasePage
{
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Maticsoft.Web.WebPage.UserControls.Type Type1;

    Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
    private string sql = "";
    int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        // Skips earlier pages. With pageSize 20, page 3 excludes the first 40 partner Ids.
        sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Category where Zone='partner') ";
        getShangType(pageSize, 10, sql);
    }

    //展示列表信息
    private void getShangType(int pageSum, int index, string where)
    {
        //标题行生成
        StringBuilder sbHeader = new StringBuilder();

        sbHeader.Append("<tr >");

        sbHeader.Append("<th width='50'>ID</th>");

        sbHeader.Append("<th width='250'>中文名称</th>");

        sbHeader.Append("<th width='250'>英文名称</th>");

        sbHeader.Append("<th width='60'>首字母</th>");
        sbHeader.Append("<th width='150'>自定义分组</th>");
        sbHeader.Append("<th width='40' nowrap>导航</th>");

        sbHeader.Append("<th width='40' nowrap>排序</th>");

        sbHeader.Append("<th width='100'>操作</th>");

        sbHeader.Append("</tr>");

        this.Literal1.Text = sbHeader.ToString();

        //具体记录的生成

        StringBuilder sbItem = new StringBuilder();

        int n = 0;

        List<Maticsoft.Model.Category> list = cate.GetList1(pageSum, index, where);
        foreach (Maticsoft.Model.Category item in list)
        {

            if (n % 2 != 0)
            {
                sbItem.Append("<tr>");
            }
            else
            {
                sbItem.Append("<tr class='alt'>");
            }
            n++;
            sbItem.Append("<td>" + item.Id + "</td>");
            sbItem.Append("<td>" + item.Name + "</td>");
            sbItem.Append("<td>" + item.Ename + "</td>");
            sbItem.Append("<td>" + item.Letter + "</td>");
            sbItem.Append("<td>" + item.Czone + "</td>");
            if (item.Display == "Y")
            {
                sbItem.Append("<td>显示</td>");
            }
            else
            {
                sbItem.Append("<td>隐藏</td>");
            }
            sbItem.Append("<td>" + item.Sort_order + "</td>");
            sbItem.Append("<td class='op'>");
            sbItem.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + item.Zone + "&update=" + item.Id + "'>编辑</a>｜");


            sbItem.Append("<a href='Type_ShanghuFenlei.aspx?remove=" + item.Id + "'>删除</a>");
            sbItem.Append("</td>");
            sbItem.Append("</tr>");
        }
        this.Literal2.Text = sbItem.ToString();

    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "leibie";

        // Reset on every request. The PageChanging handler runs after OnLoad and appends its
        // paging clause to this base.
        this.sql = "1=1 and zone='partner'";
        if (!this.IsPostBack)
        {

            if (this.Request.QueryString["remove"] != null && this.Request.QueryString["remove"].ToString() != "")
            {
                this.cate.Delete(Convert.ToInt32(this.Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                // Redirecting after a delete means a refresh does not repeat the removal. The
                // redirect also ends the request, so the list below is not built here.
                Response.Redirect("Type_ShanghuFenlei.aspx");
            }
            getShangType(pageSize, 10, sql);


        }
        //分页
        pageSum(sql, this.pageSize);

    }

    private void pageSum(string where, int count)
    {
        //--设置为总是显示分页控件
        this.AspNetPager1.AlwaysShow = true;
        //--设置当前页为第1页
        this.AspNetPager1.CurrentPageIndex = 1;
        //--设置每页的数量为count
        this.AspNetPager1.PageSize = count;
        //--设置记录总数为数据库中的记录数
        this.AspNetPager1.RecordCount = this.cate.GetModelList(where).Count;
        this.AspNetPager1.DataBind();
    }

}
