using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.team
{
    /// <summary>
    /// Lists answered questions for a deal and lets a signed-in user submit a new one.
    /// </summary>
    public class ask : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blockinvite blockinvite1;
        protected Maticsoft.Web.UserControls.blockshare blockshare1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlInputSubmit commit;
        protected HtmlTextArea consult_content;
        protected HtmlForm form1;
        protected Literal ltAsk;
        protected Literal ltMsg;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected HtmlInputHidden parent_id;
        protected Panel pask;
        protected Panel PLogin;
        protected HtmlInputHidden team_id;

        public Maticsoft.Model.Team m_team = null;       
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public System.Collections.Generic.List<Maticsoft.Model.Order> orderlist = new System.Collections.Generic.List<Maticsoft.Model.Order>();
        public string strTeamTitle = "";
        public string strTeamID = "";
        public string strAbbreviation = "";
        protected System.Collections.Specialized.NameValueCollection order = new System.Collections.Specialized.NameValueCollection();

        /// <summary>
        /// With Teamask at 0 and a deal id, only that deal's questions are paged. Otherwise all
        /// answered questions site-wide are paged.
        /// </summary>
        void initList(string strTeamID)
        {

            int iCount;
            string strCond = "";
            if (ASSystem.Teamask == 0 && strTeamID != "")
            {
                strCond = "Team_id=" + strTeamID;
            }
            else
            {
                strCond = "  Comment is not null ";
            }
            System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
            // Ten rows per page, newest first. iCount feeds the pager total.
            DataSet dsList = DbHelperSQL.Page(10, pager.CurrentPageIndex, "ask", strCond, " Create_time desc", "*", out iCount);
            if (dsList != null && dsList.Tables.Count > 0 && dsList.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsList.Tables[0].Rows.Count; i++)
                {
                    DataRow drList = dsList.Tables[0].Rows[i];
                    // Unanswered rows can be paged under the deal filter but are skipped here, so
                    // a page may show fewer than ten entries.
                    if (drList["Comment"] != null && drList["Comment"].ToString() != "")
                    {
                        sbResult.Append("<li id=\"ask-entry-" + drList["id"].ToString() + "\" >");
                        sbResult.Append("<div class=\"item\">");
                        Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
                        Maticsoft.Model.UserInfo umodel = ubll.GetModel(int.Parse(drList["User_id"].ToString()));
                        // The date shows as two-digit year, month and day.
                        sbResult.Append("<p class=\"user\"><strong>" + HttpUtility.HtmlEncode(umodel.Username) + "</strong><span>" + DateTime.Parse(drList["Create_time"].ToString()).ToString("yy-MM-dd") + "</span></p>");
                        sbResult.Append("<div class=\"clear\"></div>");
                        sbResult.Append("<p class=\"text\">" + drList["Content"].ToString() + "</p>");
                        sbResult.Append("<p class=\"reply\"><strong>回复：</strong>" + drList["Comment"] + "</p>");
                        sbResult.Append("</div>");
                        sbResult.Append("</li>");
                    }
                }
            }
            ltAsk.Text = sbResult.ToString();
            pager.RecordCount = iCount;
        }

        /// <summary>
        /// Any non-empty type value hides the form and shows the confirmation instead. The submit
        /// handler redirects with type=0.
        /// </summary>
        void initPage()
        {
            Maticsoft.BLL.Team tbll = new Maticsoft.BLL.Team();
            if (Request["id"] != null && Request["id"] != "")
            {
                strTeamID = Request["id"].ToString();
                m_team = tbll.GetModel(int.Parse(strTeamID));
                if (m_team != null)
                {
                    strTeamTitle = m_team.Title;
                    // The hidden field carries the deal id into the submit postback, which reads
                    // it instead of the query string.
                    team_id.Value = strTeamID;
                }
            }
            if (Request["type"] != null && Request["type"].ToString() != "")
            {
                pask.Visible = false;
                ltMsg.Text = "<div id=\"consult-add-succ\" ><p>您的问题已成功提交，客服MM很快就会回复的，稍等一会儿再来看吧。</p><p><a href=\"/team.aspx?id=" + strTeamID + "\">返回本团购</a>，或<a id=\"consult-add-more\" href=\"ask.aspx?id=" + strTeamID + "\">还有其他问题？</a></p></div>";
            }
            initList(strTeamID);
        }

        /// <summary>
        /// Falls back to the default abbreviation when the first System row has none. If there are
        /// no System rows, it stays empty.
        /// </summary>
        void initWebName()
        {
            Maticsoft.BLL.System sbll = new Maticsoft.BLL.System();
            string strCondition = "";
            DataSet dsSystem = sbll.GetList(strCondition);
            if (dsSystem != null && dsSystem.Tables.Count > 0 && dsSystem.Tables[0].Rows.Count > 0)
            {
                if (dsSystem.Tables[0].Rows[0]["abbreviation"] == null || dsSystem.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                {
                    strAbbreviation = "第一团购";
                }
                else
                {
                    strAbbreviation = dsSystem.Tables[0].Rows[0]["abbreviation"].ToString();
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                // An empty identity name is treated as signed out: the form is hidden and the
                // login prompt is shown.
                if (this.Page.User.Identity.Name == "")
                {
                    pask.Visible = false;
                    PLogin.Visible = true;
                }
                else
                {
                    pask.Visible = true;
                    PLogin.Visible = false;
                }
                initWebName();
                initPage();
            }
        }
        /// <summary>
        /// Order: session check, empty-content check, then save. Each failure redirects, so nothing
        /// is stored.
        /// </summary>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            if (this.Page.User.Identity.Name == "")
            {
                SetError("用户名失效,请重新登录！");
                Response.Redirect("../account/Login.aspx");
                return;
            }
            if (consult_content.Value == "")
            {
                SetError("问题不能为空，请输入您的问题！");
                Response.Redirect("ask.aspx?id=" + team_id.Value);
                return;
            }
            Maticsoft.BLL.Ask albll = new Maticsoft.BLL.Ask();
            Maticsoft.Model.Ask amodel = new Maticsoft.Model.Ask();
            if (team_id.Value != "")
            {
                amodel.Team_id = int.Parse(team_id.Value);
            }
            string strUser = this.Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
            string strCond = "";
            // Apostrophes are doubled so a name containing one still matches as a quoted literal.
            strCond = string.Format(" Username='{0}'", strUser.Replace("'", "''"));
            DataSet dsUser = ubll.GetList(strCond);
            // If no user row matches, User_id keeps the model's default.
            if (dsUser != null && dsUser.Tables.Count > 0 && dsUser.Tables[0].Rows.Count > 0)
            {
                amodel.User_id = int.Parse(dsUser.Tables[0].Rows[0]["id"].ToString());
            }
            // The content is HTML-encoded before storing, because initList writes Content straight
            // into markup.
            amodel.Content = Server.HtmlEncode(consult_content.Value);
            amodel.Create_time = DateTime.Now;
            albll.Add(amodel);
            // Redirecting to a GET with type=0 shows the confirmation and keeps a refresh from
            // reposting the question.
            Response.Redirect("ask.aspx?id=" + team_id.Value + "&type=0");
        }
        /// <summary>
        /// A pager postback skips OnLoad's load, so the deal and list are rebuilt here.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }
    }
}
