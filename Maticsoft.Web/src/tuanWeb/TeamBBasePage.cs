using System;
using System.Web;
using Utils;
namespace tuanWeb
{
    /// <summary>
    /// Base for team pages. Users without team rights are sent back to the referring page unless
    /// they are super users.
    /// </summary>
    public class TeamBBasePage : BBasepage
    {
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (CheckUserAuth(team) == false && IsSupper == false)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(WebSiteHelper.GetReferUrl());
                Response.End();
            }
        }
    }
}
