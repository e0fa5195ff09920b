using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

public partial class WebPage_DiaoCha : tuanWeb.SystemBBasePage
{
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "diaocha";

        getDiaoCha();

    }


    private void getDiaoCha()
    {
        StringBuilder sb1 = new StringBuilder();
        StringBuilder sb2 = new StringBuilder();

        //时间
        string before = System.DateTime.Today.ToString();
        // Together with "before" (midnight today), this covers the whole current day up to
        // 23:59:59.
        string after = System.DateTime.Today.ToString("yyyy-MM-dd") + " 23:59:59";
        Maticsoft.BLL.vote_feedback feed = new Maticsoft.BLL.vote_feedback();
        Maticsoft.BLL.vote_question question = new Maticsoft.BLL.vote_question();

        //人数统计
        sb1.Append("<div style='margin:0 20px;'>");
        sb1.Append("<p>今日接受调查人次："+feed.GetModelList("addtime between '" + before + "' and '" + after + "'").Count+"</p>");
        // An empty filter counts every feedback row.
        sb1.Append("<p>全部接受调查人次：" + feed.GetModelList("").Count + "</p>");
        sb1.Append("</div>");

        sb2.Append("<div style='margin:0 20px;'>");
        // is_show=1 counts only the questions currently shown.
        sb2.Append("<p>正在调查问题数：" + question.GetModelList("is_show=1").Count + "</p>");
        sb2.Append("<p>全部调查问题数：" + question.GetModelList("").Count + "</p>");
        sb2.Append("</div>");

        Literal1.Text = sb1.ToString();
        Literal2.Text = sb2.ToString();

    }

}
