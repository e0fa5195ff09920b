using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Maticsoft.Model;
using Maticsoft.Web.UserControls;
using Maticsoft.Web.WebPage.UserControls;

namespace Maticsoft.Web.feedback
{
    /// <summary>
    /// Feedback form. For a signed-in user the name and email are prefilled from the user record,
    /// and each submission is stored as a feedback row in the "suggest" category.
    /// </summary>
    public class suggest : tuanWeb.FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputText feedbackemailaddress;
        protected System.Web.UI.HtmlControls.HtmlInputText feedbackfullname;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit feedbacksubmit;
        protected System.Web.UI.HtmlControls.HtmlTextArea feedbacksuggest;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        public string strTitle = "意见反馈";

        #region Page Methods
        private void initPage()
        {
            if (!Context.User.Identity.IsAuthenticated)
            {
                Response.Redirect("../account/Login.aspx"); ;
            }
            string email = "";
            string username = Context.User.Identity.Name;
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            string _strWhere = "";
            // Single quotes are doubled so that a name such as O'Brien becomes O''Brien and stays
            // inside the SQL literal. A null name becomes an empty string.
            _strWhere = string.Format(" Username='{0}'", (username ?? "").Replace("'", "''"));
            DataSet oldDs = bll.GetList(_strWhere);

            // If no user row matches, the hidden ids stay unset and the email box is left empty.
            if (oldDs != null && oldDs.Tables.Count > 0 && oldDs.Tables[0].Rows.Count > 0)
            {
                hfUID.Value = oldDs.Tables[0].Rows[0]["id"].ToString();
                hfCityID.Value = oldDs.Tables[0].Rows[0]["City_id"].ToString();
                email = oldDs.Tables[0].Rows[0]["Email"].ToString();

            }

            feedbackfullname.Value = username;
            feedbackemailaddress.Value = email;

        }
        #endregion

        #region 事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fields are filled only on the first load, so values the user edited are not
            // overwritten when the form posts back.
            if (!Page.IsPostBack)
            {

                initPage();

            }
        }

        private void ShowMsg(string Msg)
        {
            Response.Write("<script type=\"text/javascript\">");
            Response.Write("alert(\"" + Msg + "\");");
            Response.Write("</script>");
        }
        #endregion


        //提交，返回，相应的功能部分
        #region Web Form Designer generated code
        protected void submit_ServerClick(object sender, System.EventArgs e)
        {
            int uid;
            int cityid;
            // Both ids stay 0 for an anonymous or unknown user. Only the city id is stored with
            // the feedback.
            getUserIds(out uid, out cityid);
            string username = feedbackfullname.Value;
            string email = feedbackemailaddress.Value;
            string content = feedbacksuggest.Value;
            // Response.Redirect ends the request, so an incomplete form never reaches Add below.
            if (username == "" || email == "" || content == "")
            {

                SetError("请完成信息后再提交!");
                Response.Redirect("suggest.aspx");
            }

            Maticsoft.BLL.Feedback bll = new Maticsoft.BLL.Feedback();
            Maticsoft.Model.Feedback model = new Maticsoft.Model.Feedback();
            model.Contact = email;

            model.Content = content;
            model.Create_time = DateTime.Now;
            // The name field is stored in the title column. Email goes to Contact.
            model.title = username;
            model.Category = "suggest";
            model.City_id = cityid;
            bll.Add(model);
            Response.Redirect("success.aspx");

        }
        #endregion

        private void getUserIds(out int uid, out int cityid)
        {
            uid = 0;
            cityid = 0;
            if (Context.User.Identity.IsAuthenticated)
            {
                Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
                DataSet userDs = userbll.GetList(string.Format(" Username='{0}'", (Context.User.Identity.Name ?? "").Replace("'", "''")));
                if (userDs != null && userDs.Tables.Count > 0 && userDs.Tables[0].Rows.Count > 0)
                {
                    // TryParse leaves 0 when the column is DBNull or not a number.
                    int.TryParse(userDs.Tables[0].Rows[0]["id"].ToString(), out uid);
                    int.TryParse(userDs.Tables[0].Rows[0]["City_id"].ToString(), out cityid);
                }
            }
        }
        protected System.Web.UI.WebControls.HiddenField hfUID;
        protected System.Web.UI.WebControls.HiddenField hfCityID;
    }
}
