/*
 * Handles an AJAX review request: if the query-string uid matches the logged-in user and an Id is
 * given, it submits the content as a review or, with no content, returns the comment dialog
 * markup. Replies are JSON with a payload and an action keyword.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using System.Collections.Specialized;

namespace tuan.Web.ajax
{
    public class list_comments : tuanWeb.FBasePage
    {
        public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
        private NameValueCollection _system = null;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The uid must equal the current user's Id as text. Any failed check gets the
            // login-timeout alert.
            if ((Request.QueryString["uid"] != null) && AsUser != null && (Request.QueryString["uid"].ToString() == AsUser.Id.ToString())
                && (Request.QueryString["Id"] != null) && (Request.QueryString["Id"].ToString() != ""))
            {
                string str = string.Empty;
                if ((Request.QueryString["content"] != null) && (Request.QueryString["content"].ToString() != ""))
                {
                    // Content over 2000 characters gets only an alert script. No JSON is written
                    // and no review is submitted.
                    if (Request.QueryString["content"].ToString().Length > 2000)
                    {
                        Response.Write("<script>alert('输入的字符不能大于2000，您输入的字符过长，请重新输入！')</script>");
                    }
                    else
                    {
                        int invitecredit = 0;
                        _system = new NameValueCollection();
                        _system = sysmodel.GetSystem();
                        // A missing or empty rebate setting leaves the reward at 0.
                        if ((_system["userreview_rebate"] != null) && (_system["userreview_rebate"].ToString() != ""))
                        {
                            invitecredit = Convert.ToInt32(_system["userreview_rebate"].ToString());
                        }
                        // An empty returned string means success. Non-numeric uid or Id makes
                        // Convert.ToInt32 throw.
                        string error = Utils.ActionHelper.User_ReView(invitecredit, Request.QueryString["content"].ToString(), Convert.ToInt32(Request.QueryString["uid"].ToString()), Convert.ToInt32(Request.QueryString["Id"].ToString()),_system);

                        if (error == "")
                        {
                            SetSuccess("提交成功");
                        }
                        else
                        {
                            SetError(error);
                        }
                        // str is still empty here, so the client receives an empty payload with
                        // "refresh". The outcome is carried by SetSuccess or SetError.
                        Response.Write(Utils.WebSiteHelper.GetJson(str, "refresh"));
                    }
                }
                else
                {
                    // Renders the dialog page on the server with uid and Id passed through.
                    str = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_comments.aspx?uid=" + Request.QueryString["uid"].ToString() + "&Id=" + Request.QueryString["Id"].ToString());
                    Response.Write(Utils.WebSiteHelper.GetJson(str, "dialog"));
                }
            }
            else
            {
                Response.Write(Utils.WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
            }
        }
    }
}
