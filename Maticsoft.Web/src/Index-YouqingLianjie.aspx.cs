using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using tuanWeb;
using Wuqi.Webdiyer;


public partial class WebPage_Index_YouqingLianjie : SystemBBasePage
{
    private Maticsoft.BLL.Friendlink friendLink = new Maticsoft.BLL.Friendlink();
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    private string sql = "";
    private int pageIndex = 0;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        HeaderControl1.Select = "index";
        // Runs before sql is read from the query string, so the count covers all links and
        // CurrentPageIndex is reset to 0 before any pageIndex is applied.
        pageSum(sql, pageSize);
        //初始化获取标题信息和内容信息
        if (!IsPostBack && Request.QueryString["del"] != null)
        {
            // Deletes on a plain GET; int.Parse throws if del is not a number.
            friendLink.Delete(int.Parse(Request.QueryString["del"].ToString()));
            SetSuccess("删除成功");
        }
        if (Request.QueryString["value"] != null)
        {
            string value = Request.QueryString["value"].ToString();
            // Accepted only when it matches the paging clause built in AspNetPager1_PageChanging
            // exactly; any other text leaves sql empty.
            if (Regex.IsMatch(value, @"^\s*Id not in\(select top \d+ Id from friendLink\)\s*$"))
            {
                sql = value;
            }
        }
        // A missing or 0 pageIndex leaves the pager at 0; a non-numeric value makes
        // Convert.ToInt32 throw.
        if (Request.QueryString["pageIndex"] != null && Convert.ToInt32(Request.QueryString["pageIndex"].ToString()) != 0)
        {
            AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
            pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
        }

        getYouqingLianjie(pageSize, 10, sql);
    }
    protected void AspNetPager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        pageIndex = e.NewPageIndex;
        // E.g. page 2 with pageSize 15 excludes the top 15 Ids.
        sql = "  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from friendLink) "; 
        getYouqingLianjie(pageSize, 10, sql);
    }
    private void getYouqingLianjie(int pageSum, int index, string where)
    {
        StringBuilder strtitle = new StringBuilder();

        strtitle.Append("<tr >");
        strtitle.Append("<td width='40'>ID</td>");
        strtitle.Append("<td width='120'>网站名称</td>");
        strtitle.Append("<td width='200'>网站网址</td>");
        strtitle.Append("<td width='180'>LOGO</td>");
        strtitle.Append("<td width='60'>排序</td>");
        strtitle.Append("<td width='120'>操作</td>");
        strtitle.Append("</tr>");


        StringBuilder strbody = new StringBuilder();
        int a = 0;
        foreach (Maticsoft.Model.Friendlink Friend in friendLink.GetList(pageSum, index, where))
        {
            if (a % 2 != 0)
            {
                strbody.Append("<tr>");
            }
            else
            {
                strbody.Append("<tr class='alt'>");
            }
            a++;
            strbody.Append("<td width='40'>" + Friend.Id + "</td>");
            strbody.Append("<td width='120'> " + Friend.Title + "</td>");
            strbody.Append("<td width='200'>" + Friend.url + "</td>");
            strbody.Append("<td width='180'><div  style='overflow:hidden;width:180px;'>" + Friend.Logo + "</div></td>");
            strbody.Append("<td width='60'>" + Friend.Sort_order + "</td>");
            // The delete link carries sql and pageIndex, so the same page is shown again after the
            // delete.
            strbody.Append("<td width='120'> <a class='ajaxlink' href='/ajax/misc.aspx?action=link&id=" + Friend.Id + "'>编缉</a><a href='Index-YouqingLianjie.aspx?del=" + Friend.Id + "&value="+sql+"&pageIndex="+pageIndex+"'>删除</a></td>");
            strbody.Append("</tr>");
        }
        Literal1.Text = strtitle.ToString();
        Literal2.Text = strbody.ToString();
    }
    
    #region 计算页数
    private void pageSum(string where, int count)
    {
        AspNetPager1.AlwaysShow = true;
        AspNetPager1.CurrentPageIndex = 0;
        AspNetPager1.PageSize = count;
        AspNetPager1.RecordCount = friendLink.GetModelList(where).Count;
        AspNetPager1.DataBind();
    }
    #endregion
}
