using System;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using tuanWeb;
using System.Web;


namespace Maticsoft.Web.WebPage
{
    public class Diaocha_Fankui_Xiangqing_Content : SystemBBasePage
    {
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal3;

        Maticsoft.BLL.vote_question voqs = new Maticsoft.BLL.vote_question();
        Maticsoft.Model.vote_question voq = new Maticsoft.Model.vote_question();
        Maticsoft.BLL.vote_options vops = new Maticsoft.BLL.vote_options();
        Maticsoft.Model.vote_options vop = new Maticsoft.Model.vote_options();
        Maticsoft.BLL.vote_feedback_question vfq = new Maticsoft.BLL.vote_feedback_question();
        Maticsoft.BLL.vote_feedback_input vfbs = new Maticsoft.BLL.vote_feedback_input();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            setDiaochaContent();
        }

        //投票内容
        private void setDiaochaContent()
        {
            System.Text.StringBuilder sbtitle = new System.Text.StringBuilder();
            System.Text.StringBuilder sbname = new System.Text.StringBuilder();
            System.Text.StringBuilder sbvalue = new System.Text.StringBuilder();
            // Both xiangqing and content are required. int.Parse throws when either is missing or
            // not numeric.
            voq = voqs.GetModel(int.Parse(Request.QueryString["xiangqing"].ToString()));
            vop = vops.GetModel(int.Parse(Request.QueryString["content"].ToString()));

            if (voq != null)
            {
                sbtitle.Append("<h2>”" + voq.Title + "“</h2>");
            }
            if (vop != null)
            {
                sbname.Append("<h3>" + vop.name + "</h3>");
            }
            sbvalue.Append("<div style='margin:0 20px;'>");
            // Only feedback for this option under this question is listed, with one paragraph per
            // feedback record.
            foreach (Maticsoft.Model.vote_feedback_question vfqs in vfq.GetModelList("options_id=" + Request.QueryString["content"].ToString() + " and question_id=" + voq.id + ""))
            {
                sbvalue.Append("<p><strong><font color='red'>" + vfqs.options_id + "</font>");
                // Input values are matched on both the option and the feedback record. All
                // matching values are joined inside the same paragraph.
                foreach (Maticsoft.Model.vote_feedback_input vfis in vfbs.GetModelList("options_id=" + vfqs.options_id + " and feedback_id=" + vfqs.feedback_id + ""))
                {
                    // Free-text feedback values are HTML-encoded before they are written.
                    sbvalue.Append(HttpUtility.HtmlEncode(vfis.value));
                }
                sbvalue.Append("</strong></p>");
            }
            sbvalue.Append("</div>");

            Literal1.Text = sbtitle.ToString();
            Literal2.Text = sbname.ToString();
            Literal3.Text = sbvalue.ToString();
        }
    }
}
