using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web.WebPage.UserControls;
using tuanWeb;

namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_NewPage : tuanWeb.SystemBBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only a POST adds a question; a GET just renders the form through the base page.
            if (Request.HttpMethod == "POST")
            {
                getQuestion();
            }
        }

        /// <summary>
        /// 增加问题
        /// </summary>
        private void getQuestion()
        {
            Maticsoft.Model.vote_question vquestion = new Maticsoft.Model.vote_question();
            vquestion.Title = Request.Form["title"].ToString();
            vquestion.Type = Request.Form["type"].ToString();
            // is_show and order must be integer strings, because Convert.ToInt32 throws on
            // anything else and nothing is added.
            vquestion.is_show = Convert.ToInt32(Request.Form["is_show"].ToString());
            vquestion.order = Convert.ToInt32(Request.Form[BasePage.order].ToString());
            nvq.Add(vquestion);
            // Redirecting after the add means a browser refresh repeats a GET, not the POST.
            Response.Redirect("DiaoCha_Wenti.aspx");
        }


        private Maticsoft.BLL.vote_question nvq = new Maticsoft.BLL.vote_question();

    }
}
