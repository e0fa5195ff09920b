using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Data;
using Utils;

namespace Maticsoft.Web.account
{
    /// <summary>
    /// Invite page for the signed-in user. It shows the invite count and earned credit and the
    /// current deal image, and on POST it mails the invitation to the listed recipients.
    /// </summary>
    public class invite : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blockinvitetip blockinvitetip1;
        protected Maticsoft.Web.UserControls.blockshare blockshare1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Panel pimg;

        public string strWebSite = "";
        public string strCount = "";
        public string strUserID = "";
        public string strRealName = "";
        public string strMoney = "";
        public string strCurrency = "";
        public string strInvitecredit = "";
        public string strWebName = "";
        public string strTeamID = "";
        public string strTeamImg = "";
        public string strTeamTitle = "";
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();

        private void GetSystemInfo()
        {
            DataSet sysds = new Maticsoft.BLL.System().GetList("");
            if (sysds != null && sysds.Tables.Count > 0 && sysds.Tables[0].Rows.Count > 0)
            {
                strCurrency = sysds.Tables[0].Rows[0]["Currency"].ToString();
                if (sysds.Tables[0].Rows[0]["abbreviation"] == null ||
                    sysds.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                {
                    // Falls back to a fixed site name when abbreviation is empty.
                    strWebName = "第一团购";
                }
                else
                {
                    strWebName = sysds.Tables[0].Rows[0]["abbreviation"].ToString();
                }
                strInvitecredit = sysds.Tables[0].Rows[0]["Invitecredit"].ToString();
            }

            string userName = this.Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
            string strWhere = "";
            strWhere = string.Format(" Username='{0}'", userName.Replace("'", "''"));
            DataSet userDs = userBll.GetList(strWhere);
            if (userDs != null && userDs.Tables.Count > 0 && userDs.Tables[0].Rows.Count > 0)
            {
                strUserID = userDs.Tables[0].Rows[0]["id"].ToString();
                strRealName = userDs.Tables[0].Rows[0]["Realname"].ToString();
            }

            // Counts Invite rows for this user. strUserID is empty when no user row matched.
            strCount = new Maticsoft.BLL.Invite().GetCount("Count(*)", " User_id=" + strUserID);

            float credit;
            float.TryParse(strInvitecredit, out credit);
            // The amount is the invite count times Invitecredit, with credit left at 0 when it
            // does not parse. For example, 4 invites at 2.5 give 10.
            strMoney = (int.Parse(strCount) * credit).ToString();
        }

        private void GetTeamNow()
        {
            // A team id in session takes precedence over CurrentTeam. With neither, the image
            // panel is hidden.
            if (Session["teamid"] != null)
            {
                strTeamID = teambll.GetModel(Convert.ToInt32(Session["teamid"].ToString())).Id.ToString();
                strTeamImg = teambll.GetModel(int.Parse(Session["teamid"].ToString())).Image;
                strTeamTitle = teambll.GetModel(int.Parse(Session["teamid"].ToString())).Title;
            }
            else if (CurrentTeam != null)
            {
                strTeamID = CurrentTeam.Id.ToString();
                strTeamImg = CurrentTeam.Image.ToString();
                strTeamTitle = CurrentTeam.Title.ToString();
            }
            else
            {
                pimg.Visible = false;
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                // Redirect ends the request, so the loaders below run only for signed-in users.
                if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
                {
                    Response.Redirect("Login.aspx");
                }

                GetSystemInfo();
                GetTeamNow();

                strWebSite = Request.Url.AbsoluteUri;
                strWebSite = strWebSite.Substring(Request.Url.Scheme.Length + 3);
                strWebSite = Request.Url.Scheme + "://" + strWebSite.Substring(0, strWebSite.IndexOf('/'));
            }
            // Sending needs a POST from a signed-in user, checked apart from the first-load
            // branch.
            if (Request.HttpMethod == "POST" && this.Page.User.Identity.IsAuthenticated && this.Page.User.Identity.Name != "")
            {
                sentEmail();
            }
        }

        private void sentEmail()
        {
            // slogan is never assigned, so the template always gets an empty sitename.
            string slogan = "";
            //获取当前登录用户的id和realname
            string userName = this.Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
            string strWhere = "";
            strWhere = string.Format(" Username='{0}'", userName.Replace("'", "''"));
            DataSet userDs = userBll.GetList(strWhere);
            if (userDs != null && userDs.Tables.Count > 0 && userDs.Tables[0].Rows.Count > 0)
            {
                strUserID = userDs.Tables[0].Rows[0]["id"].ToString();
                strRealName = userDs.Tables[0].Rows[0]["Realname"].ToString();
            }
            string wwwPrefix = "";

            wwwPrefix = Request.Url.AbsoluteUri.Substring(Request.Url.Scheme.Length + 3);

            wwwPrefix = Request.Url.Scheme + "://" + wwwPrefix.Substring(0, wwwPrefix.IndexOf('/'));

            NameValueCollection nvc = new NameValueCollection();

            nvc.Add("name", strRealName);
            nvc.Add("sitename", slogan);
            nvc.Add("wwwprefix", wwwPrefix);

            nvc.Add("content", Request.Form["invitation_content"].ToString());
            nvc.Add("user_id", strUserID);


            string htmlStr = WebSiteHelper.LoadTemplate("~/template/mail_invite.HTML", nvc);
            string emailSubject = "您的好友[" + userName + "]邀请您注册" + ASSystemArr["abbreviation"];
            string emailBody = htmlStr;
            // Recipients come one per line. CRLF becomes "|" before the split, so "a@x\r\nb@y"
            // gives two addresses, and blank lines give empty entries.
            string mailstrings = Request.Form["recipients"].ToString().Replace("\r\n", "|");

            string[] emails = mailstrings.Split('|');
            List<string> emailslist = new List<string>();
            for (int i = 0; i < emails.Length; i++)
            {
                emailslist.Add(emails[i]);
            }
            string errorString = string.Empty;
            // Success and failure both redirect back to invite.aspx, with the outcome set as a
            // message.
            if (SendMail(emailslist, emailSubject, emailBody, out errorString))
            {
                SetSuccess("邮件发送成功！");
                Response.Redirect("invite.aspx");
            }
            else
            {
                SetError("邮件发送失败！");
                Response.Redirect("invite.aspx");
            }
        }
    }
}
