using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using tuanWeb;

namespace Maticsoft.Web.WebPage
{
    public partial class Diaocha_Fankui_Xiangqing : tuanWeb.SystemBBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!IsPostBack)
            {
                if (Request.QueryString["xiangqing"] != null)
                {
                    getXiangqing(Convert.ToInt32(Request.QueryString["xiangqing"].ToString()));
                    // Both xiangqing and title must be present. A missing title throws here, and
                    // the title is HTML-encoded before it is shown.
                    Literal3.Text = "<h2>'" + HttpUtility.HtmlEncode(Request.QueryString["title"].ToString()) + "'反馈详情</h2>";

                }

            }

        }
        #region 反馈详情
        private void getXiangqing(int id)
        {
            Maticsoft.BLL.vote_options bll = new Maticsoft.BLL.vote_options();
            Maticsoft.Model.vote_options model = new Maticsoft.Model.vote_options();

            //反馈题目
            Maticsoft.BLL.vote_feedback_question feed = new Maticsoft.BLL.vote_feedback_question();

            StringBuilder strHead = new StringBuilder();
            StringBuilder strDetail = new StringBuilder();
            strHead.Append("<tr >");
            strHead.Append("<th width='40'>ID</th>");
            strHead.Append("<th width='300'>名称</th>");
            strHead.Append("<th width='100'>反馈(人次)</th>");
            strHead.Append("<th width='100'>状态</th>");
            strHead.Append("<th width='100'>排序</th>");
            strHead.Append("<th width='50'>操作</th>");
            strHead.Append("</tr>");

            // A question with no options renders a single placeholder row instead of the table
            // body.
            if (bll.GetModelList("question_id=" + id.ToString()).Count == 0)
            {
                strDetail.Append("<tr><td colspan=5 align='center'>无选项</td></tr>");
            }
            else
            {
                int rows = 0;
                foreach (Maticsoft.Model.vote_options row in bll.GetModelList("question_id=" + id.ToString()))
                {
                    // The first row (rows = 0) gets class 'alt'.
                    if (rows % 2 != 0)
                    {
                        strDetail.Append("<tr>");
                    }
                    else
                    {
                        strDetail.Append("<tr class='alt'>");
                    }
                    strDetail.Append("<td width='40'>" + row.id + "</td>");
                    strDetail.Append("<td width='300'>" + row.name + "</td>");
                    //反馈(人次)
                    if (feed.GetModelList("options_id=" + row.id.ToString()).Count >= 0)
                    {
                        strDetail.Append("<td width='100'>" + feed.GetModelList("options_id=" + row.id.ToString()).Count + "(人次)</td>");
                    }
                    else
                    {
                        strDetail.Append("<td width='100'>0(人次)</td>");
                    }

                    // is_show is shown as its raw number, not as a label.
                    strDetail.Append("<td width='100'>" + row.is_show + "</td>");
                    strDetail.Append("<td width='100'>" + row.order + "</td>");
                    // The option id goes out as content and the question id as xiangqing.
                    // Diaocha_Fankui_Xiangqing_Content reads both names.
                    strDetail.Append("<td width='50'><a href='Diaocha_Fankui_Xiangqing_Content.aspx?content=" + row.id + "&xiangqing=" + Request.QueryString["xiangqing"].ToString() + "'>查看</a></td>");
                    strDetail.Append("</tr>");
                    rows++;
                }
            }
            Literal1.Text = strHead.ToString();
            Literal2.Text = strDetail.ToString();
        }
        #endregion
    }
}
