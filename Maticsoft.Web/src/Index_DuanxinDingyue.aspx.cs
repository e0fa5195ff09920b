using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;


/// <summary>
/// Lists SMS subscriptions, deletes one when the query string carries "remove", and on POST narrows
/// the list by city id and mobile fragment.
/// </summary>
public class WebPage_Index_DuanxinDingyue :tuanWeb.SystemBBasePage
{
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected Literal Literal1;
    protected Literal Literal2;
    protected TextBox txtcity;
    protected TextBox txtmobile;

    Maticsoft.BLL.Smssubscribe smssubScribe = new Maticsoft.BLL.Smssubscribe();
    /// <summary>
    /// Starts with "1=1" so every later filter can be appended as " and ..." without checking
    /// whether it is the first clause.
    /// </summary>
    private string sql = "1=1 and Enable='Y'  ";//每次查询的选择条件
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);//设置显示的条数    
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        // Skips earlier pages with a NOT IN over the first (NewPageIndex - 1) * pageSize ids under
        // the same filter; e.g. page 3 with 20 rows per page skips the top 40.
        sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Smssubscribe where " + sql + ") ";//查询出从第几条开始的数据库
        getDuanxin(pageSize, 10, sql);
    }

    private void getDuanxin(int pageSum, int index, string where)
    {
        StringBuilder myTableContent = new StringBuilder();
        StringBuilder myTrContent = new StringBuilder();
        myTableContent.Append("<tr >");            
        myTableContent.Append("<td width='350'>手机号</td>");
        myTableContent.Append("<td width='80'>城市</td>");
        myTableContent.Append("<td width='350'>密钥</td>");
        myTableContent.Append("<td width='80'>操作</td>");
        myTableContent.Append("</tr>");
        Maticsoft.BLL.Category caycle = new Maticsoft.BLL.Category();
        int i = 0;
        foreach (Maticsoft.Model.Smssubscribe  model in smssubScribe.GetList(pageSum, index, sql))
        {
            // The counter starts at 0, so the first, third, ... rows get the 'alt' class.
            if (i % 2 != 0)
            {
                myTrContent.Append("<tr>");
            }
            else
            {
                myTrContent.Append("<tr class='alt'>");
            }
            i++;
            myTrContent.Append("<td width='350'>" + HttpUtility.HtmlEncode(model.Mobile) + "</td>");
            // A city id with no matching category shows as 全国; otherwise one cell is written per
            // matching category.
            if (caycle.GetModelList("Id=" + model.City_id).Count > 0)
            {
                foreach (Maticsoft.Model.Category models in caycle.GetModelList("Id=" + model.City_id))
                {
                    myTrContent.Append("<td width='80'>" + models.Name + "</td>");
                }
            }
            else
            {
                myTrContent.Append("<td width='80'>" + "全国" + "</td>");
            }
            // Shows the MD5 hash of Secret as a hex string, not the secret itself.
            myTrContent.Append("<td width='350'>" + System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(model.Secret, "md5") + "</td>");
            myTrContent.Append("<td width='80'><a ask='删不删？' href='Index_DuanxinDingyue.aspx?remove=" + model.Id + "' >删除</a></td>");
            myTrContent.Append("</tr>");
        }
        this.Literal1.Text = myTableContent.ToString();
        this.Literal2.Text = myTrContent.ToString();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "index";

        // Runs before the POST filters are added, so this listing uses only the Enable='Y' filter.
        // int.Parse throws on a non-numeric "remove" value.
        if (Request.QueryString["remove"] != null)
        {
            new Maticsoft.BLL.Smssubscribe().Delete(int.Parse(Request.QueryString["remove"].ToString()));
            SetSuccess( "删除成功");
            getDuanxin(pageSize, 10, sql);
        }
        if (Request.HttpMethod == "POST")
        {
            if (this.txtcity.Text != "")
            {
                int cityId;
                // City text that is not an integer is ignored, and the list is left unfiltered by
                // city.
                if (int.TryParse(this.txtcity.Text, out cityId))
                {
                    sql = sql + " and City_id=" + cityId;
                }
            }
            if (this.txtmobile.Text != "")
            {
                // Doubling single quotes keeps the typed fragment inside the SQL string literal.
                sql = sql + " and Mobile like '%" + this.txtmobile.Text.Replace("'", "''") + "%' ";
            }
        }
        getDuanxin(pageSize, 10, sql);
        pageSum(sql, pageSize);
    }

    /// <summary>
    /// 分页控件的显示的内容
    /// </summary>
    private void pageSum(string where, int count)
    {
        this.AspNetPager1.AlwaysShow = true;
        // Every load resets the pager to the first page and recounts all rows that match the
        // current filter.
        this.AspNetPager1.CurrentPageIndex = 0;
        this.AspNetPager1.PageSize = count;
        this.AspNetPager1.RecordCount = smssubScribe.GetModelList(where).Count;
        this.AspNetPager1.DataBind();
    }
}
