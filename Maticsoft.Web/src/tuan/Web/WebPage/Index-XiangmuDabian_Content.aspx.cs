using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace tuan.Web.WebPage
{
    public partial class Index_XiangmuDabian_Content : tuanWeb.HelpBBasePage
    {
        Maticsoft.Model.Ask ask = new Maticsoft.Model.Ask();
        Maticsoft.BLL.Ask asklist = new Maticsoft.BLL.Ask();
        Maticsoft.Model.Team team = new Maticsoft.Model.Team();
        Maticsoft.BLL.Team teamlist = new Maticsoft.BLL.Team();
        Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        Maticsoft.BLL.UserInfo userlist = new Maticsoft.BLL.UserInfo();
        protected string askContent;
        protected string teamTitle;
        protected string username;
        protected int askId; 
        protected int teamId;
        /// <summary>
        /// Returns 0 when the team is missing or has Id 0; also replaces the team field as a side
        /// effect.
        /// </summary>
        private int getTeamId(int id)
        {
            int teamId = 0;
            team = teamlist.GetModel(id);
            if (team!=null)
            {
                if (team.Id != 0)
                {
                    teamId = team.Id;
                }
            }
            return teamId;
        }
        private Maticsoft.Model.Ask getAskContent(int id)
        {
            ask = asklist.GetModel(id);

            return ask;
        }
        /// <summary>
        /// Returns an empty string when the user is missing or has no name.
        /// </summary>
        private string getUserName(int id)
        {
            string userName = "";
            user = userlist.GetModel(id);
            if (user!=null)
            {
                if (user.Username != null && user.Username != "")
                {
                    userName = user.Username;
                }
            }
            return userName;
        }
        /// <summary>
        /// Returns an empty string when the team is missing or has no title; also replaces the team
        /// field.
        /// </summary>
        private string getTeamTitle(int id)
        {
            string teamTitle = "";

            team = teamlist.GetModel(id);
            if (team!=null)
            {
                if (team.Title != null && team.Title != "")
                {
                    teamTitle = team.Title;
                }
            }
            return teamTitle;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.QueryString["Id"] != null && Request.QueryString["Id"].ToString() != "")
            {
                ask = getAskContent(Convert.ToInt32(Request.QueryString["Id"].ToString()));

                if (ask != null)
                {
                    // askContent stays null when the stored content is empty.
                    if (ask.Content != null && ask.Content != "")
                    {
                        askContent = ask.Content;
                    }
                    askId = ask.Id;

                    if (ask != null)
                    {
                        if (ask.User_id != 0)
                        {
                            username = getUserName(ask.User_id);
                        }
                        if (ask.Team_id!=0)
                        {
                            teamTitle = getTeamTitle(ask.Team_id);
                        }
                    }
                    // Called even when Team_id is 0, in which case teamId ends up 0.
                    teamId = getTeamId(ask.Team_id); //根据内容值的ask表的那段信息得到teamId 
                }
            }



            // Saving needs both a non-empty comment and the ask Id in the hidden field.
            if (Request.Form["comment"] != null && Request.Form["hidden"] != null && Request.Form["comment"].ToString() != "" && Request.Form["hidden"].ToString() != "")
            {//可能是在修改
                ask = asklist.GetModel(Convert.ToInt32(Request.Form["hidden"].ToString()));
                if (ask!=null)
                {
                    ask.Content = Request.Form["comment"].ToString();
                    asklist.Update(ask);
                    SetSuccess("修改成功!");
                    // The display fields above still hold the old content; the redirect reloads
                    // the page with the saved text and keeps a refresh from posting again.
                    Response.Redirect("Index-XiangmuDabian_Content.aspx?Id=" + Request.Form["hidden"].ToString());
                }
            }
        }
    }
}
