using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using tuanWeb;
using Wuqi.Webdiyer;

public partial class WebPage_DiaoCha_Fankui : SystemBBasePage
{
    private string sql = "";
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    private Maticsoft.BLL.vote_question voqt = new Maticsoft.BLL.vote_question();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Rebuilt on every request because it is a plain field; only questions with is_show=1 are
        // listed, and the page-changing handler appends to this value after OnLoad has run.
        sql = "1=1 and is_show=1";
        HeaderControl1.Select = "diaocha";
        //初始化获取标题信息和内容信息
        if(!IsPostBack)
        {
            // Only the first request renders here; on postbacks the pager event renders the rows.
            fanKui(pageSize,10,sql);
        }
        
        // Runs on every request, so the record count and CurrentPageIndex=1 are set before the
        // PageChanging event fires.
        pageSum(sql, pageSize);
    }
    protected void AspNetPager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        // Skips the rows of earlier pages; e.g. page 3 with pageSize 20 excludes the top 40 Ids of
        // shown questions.
        sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from vote_question where is_show=1) ";
        fanKui(pageSize, 10, sql);
    }
    /// <summary>
    /// 调赛反馈调查项目
    /// </summary>
    private void fanKui(int pageSum, int index,string where)
    {
        StringBuilder strtitle = new StringBuilder();
        strtitle.Append("<tr >");
        strtitle.Append("<th width='40'>ID</th>");
        strtitle.Append("<th width='400'>标题</th>");
        strtitle.Append("<th width='100'>反馈(人次)</th>");
        strtitle.Append("<th width='100'>状态</th>");
        strtitle.Append("<th width='100'>排序</th>");
        strtitle.Append("<th width='300'>操作</th>");
        strtitle.Append("</tr>");
        
        Maticsoft.BLL.vote_feedback_question voqu = new Maticsoft.BLL.vote_feedback_question();
        StringBuilder strbody = new StringBuilder();
         int a=0;
         foreach (Maticsoft.Model.vote_question vote in voqt.GetList(pageSum, index, sql))
         {
             // The first row (a=0) gets class 'alt', and rows alternate after that.
             if (a % 2 != 0)
             {
                 strtitle.Append("<tr>");
             }
             else
             {
                 strtitle.Append("<tr class='alt'>");
             }
             strtitle.Append("<td width='40'>"+vote.id+"</td>");
             strtitle.Append("<td width='400'>" + HttpUtility.HtmlEncode(vote.Title) + "</td>");
             // The feedback count runs a separate query for each listed question.
             if (voqu.GetModelList("question_id=" + vote.id + "").Count >= 0)
             {
                 strtitle.Append("<td width='100'>" + voqu.GetModelList("question_id=" + vote.id + "").Count + "(人次)</td>");
             }
             else
             {
                 strtitle.Append("<td width='100'>" +"0"+"(人次)</td>");
             }
             // A question with is_show other than 1 or 0 gets no status cell.
             if (vote.is_show==1)
             {
                 strtitle.Append("<td width='100'>显示</td>");
             }
             else if (vote.is_show==0)
             {
                 strtitle.Append("<td width='100'>隐藏</td>");
             }
             strtitle.Append("<td width='100'>" + vote.order+ "</td>");
             // The title is URL-encoded for the query string, then attribute-encoded for the href.
             strtitle.Append("<td width='300'>" + "<a href='Diaocha_Fankui_Xiangqing.aspx?xiangqing=" + vote.id + "&title=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(vote.Title)) + "'>详情</a>" + "</td>");
             strtitle.Append("</tr>");
             a++;
         }
        Literal1.Text =strtitle.ToString();
        Literal2.Text =strbody.ToString();
    }
    #region 计算页数
    private void pageSum(string where,int count)
    {
        // AlwaysShow keeps the pager visible even when there is a single page.
        AspNetPager1.AlwaysShow = true;
        AspNetPager1.CurrentPageIndex = 1;
        AspNetPager1.PageSize = count;
        AspNetPager1.RecordCount = voqt.GetModelList(sql).Count;
        AspNetPager1.DataBind();
    }
    #endregion
}
