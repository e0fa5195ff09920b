using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.WebPage.UserControls;
using Utils;
using Maticsoft.Model;
using System.Text;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using System.Collections.Generic;
using System.Data.SqlClient;
using Maticsoft.Web.PageIndex;

public partial class WebPage_ShangHu : tuanWeb.SystemBBasePage
{
    #region 实例化对象
    Maticsoft.BLL.Category cateGory = new Maticsoft.BLL.Category();
    Maticsoft.BLL.Partner patn = new Maticsoft.BLL.Partner();
    /// <summary>
    /// The base condition that every clause is appended to. '1=1' lets each clause start with
    /// "and".
    /// </summary>
    string sql = "1=1 ";
    int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    string where = "";
    /// <summary>
    /// result means a search filter was posted on this request. result2 means this request is a
    /// page change, so pdbshow must not rebind the pager.
    /// </summary>
    bool result=false;
    bool result2 = false;
    #endregion
    
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shanghu";
        if (!Page.IsPostBack)
        {
            // A fresh GET drops the filter kept from earlier searches.
            if (Session["sql"] != null)
            {
                Session.Remove("sql");
            }
            xiuSum();
            citySum();
            typeSum();
            if (Request.QueryString["remove"] != null)
            {
                patn.Delete(int.Parse(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
            }
            if (Request["action"] != null && Request["action"].ToString() != "")
            {
                int maxHead= patn.GetMaxHead();
                patn.UpdateHead(int.Parse(Request["action"].ToString()),maxHead);
                SetSuccess("置顶成功");
            }
            
        }
        // Runs on every request, so posted filters also take effect on postbacks.
        pdbshow(pageSize, 10);
        
    }

    /// <summary>
    /// 翻页事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        result2 = true;
        // The pager count is set before sql gains the paging clause, so RecordCount covers every
        // matching partner.
        page(sql, pageSize);
        // Skips the rows of earlier pages. With pageSize 20, page 3 excludes the top 40 Ids by Id
        // desc.
        sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Partner where " + sql + " order by Id desc) ";
        pdbshow(pageSize, 10);
    }

    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="where">sql</param>
    /// <param name="count">一页显示数量</param>
    void page(string @where,int count)
    {
        AspNetPager1.AlwaysShow = true;
        AspNetPager1.PageSize = count;
        AspNetPager1.RecordCount = patn.GetModelList(where).Count;
        AspNetPager1.DataBind();
    }
    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="index">页码</param>
    void pdbshow(int pageSum,int index)
    {
        // Each posted filter appends an " and ..." clause and stores the growing condition in
        // Session.
        if (Request.Form["username"] != null && Request.Form["username"].ToString() != "")
        {
            // Prefix match: "abc" matches titles that start with abc.
            sql += " and Title like '"+Request.Form["username"].ToString().Replace("'", "''")+"%' ";
            Session.Add("sql", sql);
             result=true;
        }
        if (Request.Form["open"] != null && Request.Form["open"].ToString() != "" )
        {
            sql += " and [Open]='" + Request.Form["open"].ToString().Replace("'", "''") + "' ";
            Session.Add("sql", sql);
            result = true;
        }
        // City 0 is the "all cities" option and adds no clause. IsNum is required because the
        // value goes in unquoted.
        if (Request.Form["city_id"] != null && Request.Form["city_id"].ToString() != "" && Request.Form["city_id"].ToString()!="0" && Utils.Utility.IsNum(Request.Form["city_id"].ToString()))
        {
            sql += " and City_id=" + Request.Form["city_id"].ToString() + " ";
            Session.Add("sql", sql);
            result = true;
        }
        if (Request.Form["part"] != null && Request.Form["part"].ToString() != "" && Utils.Utility.IsNum(Request.Form["part"].ToString()))
        {
            sql += " and Group_id=" + Request.Form["part"].ToString() + " ";
            Session.Add("sql", sql);
            result = true;
        }
        if (result)
        {
            sql = Session["sql"].ToString();
        }
        where = sql + " order by Id desc";        
        StringBuilder strHeader = new StringBuilder();
        strHeader.Append("<tr >");
        strHeader.Append("<th width='40'>ID</th>");
        strHeader.Append("<th width='320'>名称</th>");
        strHeader.Append("<th width='60'>分类</th>");
        strHeader.Append("<th width='120'>联系人</th>");
        strHeader.Append("<th width='130'>电话号码</th>");
        strHeader.Append("<th width='60'>商户秀</th>");
        strHeader.Append("<th width='120'>操作</th>");
        strHeader.Append("</tr>");
        Literal5.Text = strHeader.ToString();

        StringBuilder strTotal = new StringBuilder();
        int i = 0;
        foreach (Maticsoft.Model.Partner model in patn.GetList(pageSum, index, where))
        {
            if (i % 2 != 0)
            {
                strTotal.Append("<tr>");
            }
            else
            {
                strTotal.Append("<tr class='alt'>");
            }
            i += 1;
            strTotal.Append("<td>" + model.Id.ToString() + "</td>");
            strTotal.Append("<td style='text-align:left;'>");
            strTotal.Append("<a class='deal-title' href='ShangHu_Bianji.aspx?id=" + model.Id.ToString() +"'>"+HttpUtility.HtmlEncode(model.Title.ToString())+ "</a>");
            strTotal.Append("</td>");
            strTotal.Append("<td nowrap>");  
            // Group_id and City_id are both Category ids. A missing category writes nothing on its
            // line.
            foreach(Maticsoft.Model.Category modle in cateGory.GetModelList("Id="+model.Group_id)){
                Maticsoft.Model.Category md = modle; 
                strTotal.Append(md.Name.ToString());
            }
            strTotal.Append("<br/>");
            foreach (Maticsoft.Model.Category modle in cateGory.GetModelList("Id=" + model.City_id))
            {
                Maticsoft.Model.Category md = modle;
                strTotal.Append(md.Name.ToString());
            }
            strTotal.Append("</td>");
            strTotal.Append("<td nowrap>" + HttpUtility.HtmlEncode(model.Contact.ToString()) + "</td>");
            strTotal.Append("<td nowrap>" + HttpUtility.HtmlEncode(model.Phone.ToString()) + "<br/>" + HttpUtility.HtmlEncode(model.Mobile.ToString()) + "</td>");
            strTotal.Append("<td nowrap>" + model.Open.ToString() + "</td>");
            strTotal.Append("<td class='op' nowrap>");
            strTotal.Append("<a href='ShangHu_Bianji.aspx?id=" + model.Id.ToString() + "'>编辑</a>");
            strTotal.Append("<a href='ShangHu.aspx?action=" + model.Id.ToString() + "' >置顶</a>");
            strTotal.Append("<a href='ShangHu.aspx?remove=" + model.Id.ToString() + "' ask='确定删除本商户？'>删除</a>");
            strTotal.Append("</td>");
            strTotal.Append("</tr>");
        }
        Literal1.Text = strTotal.ToString();
        // During a page change the pager was already set from the condition without the paging
        // clause. Rebinding here would count only the rows after the skipped pages.
        if (!result2)
        {                     
            page(where, pageSize);
        }                
    }

    /// <summary>
    /// 秀分类
    /// </summary>
    void xiuSum()
    {
        StringBuilder strTotal = new StringBuilder();
        strTotal.Append("<select name='open' class='h-input'>");
        strTotal.Append("<option value='' selected>全部秀</option>");
        strTotal.Append("<option value='Y' >开放展示</option>");
        strTotal.Append("<option value='N' >关闭展示</option>");
        strTotal.Append("</select>");
        Literal2.Text = strTotal.ToString();
    }
    /// <summary>
    /// 城市分类
    /// </summary>
    void citySum()
    {
        StringBuilder strTotal = new StringBuilder();
        strTotal.Append("<select name='city_id' class='h-input'>");
        // Value 0 stands for all cities and is ignored by the city filter.
        strTotal.Append("<option value='0' selected>全部城市</option>");
        foreach (Maticsoft.Model.Category modle in cateGory.GetModelList("Zone='city'"))
        {
            strTotal.Append("<option value='" + modle.Id + "' >" + modle.Name + "</option>");
        }
        strTotal.Append("</select>");
        Literal3.Text = strTotal.ToString();
    }
    /// <summary>
    /// 行业分类
    /// </summary>
    void typeSum()
    {
        StringBuilder strTotal = new StringBuilder();
        strTotal.Append("<select name='part' class='h-input'>");
        strTotal.Append("<option value='' selected>全部分类</option>");
        foreach (Maticsoft.Model.Category modle in cateGory.GetModelList("Zone='partner'"))
        {
            strTotal.Append("<option value='" + modle.Id + "' >" + modle.Name + "</option>");
        }
        strTotal.Append("</select>");
        Literal4.Text = strTotal.ToString();
    }
   
}
