using System;
using System.Web.Security;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.account
{
    /// <summary>
    /// 用户登录：Email或用户名加密码(与注册、重置、设置同样加密比对)；
    /// 管理员另在 Tuan cookie 的 admin 值中记下其用户Id(后台 BBasepage 要求，Id 1 为超级管理员)，
    /// 别人留下的 admin 值则清除；
    /// 登录后回到 refer cookie 记下的页面。?code= 为注册验证邮件中的激活码
    /// </summary>
    public class login : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected HtmlInputSubmit loginsubmit;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                // An activation code in the query string is applied only on the first GET, before
                // the title is set.
                string code = Utils.Helper.GetString(Request.QueryString["code"], String.Empty);
                if (code != String.Empty)
                {
                    Activate(code);
                }
                SetTitle("登录");
            }
        }

        /// <summary>
        /// 邮箱验证：启用激活码相符的未启用用户
        /// </summary>
        private void Activate(string code)
        {
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
            // Every disabled user is loaded and the code is compared in memory. The first exact,
            // case-sensitive match is enabled and the rest are left alone.
            foreach (Maticsoft.Model.UserInfo user in userbll.GetModelList("Enable='N'"))
            {
                if (user.Recode == code)
                {
                    user.Enable = "Y";
                    userbll.Update(user);
                    SetSuccess("Email验证成功，请登录");
                    return;
                }
            }
            SetError("验证链接无效");
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string name = Utils.Helper.GetString(Request.Form["email"], String.Empty).Trim();
            string password = Utils.Helper.GetString(Request.Form["password"], String.Empty).Trim();
            Maticsoft.Model.UserInfo user = name == String.Empty ? null : new Maticsoft.BLL.UserInfo().GetUserOrEmail(name);
            // An unknown name and a wrong password give the same message. Response.Redirect ends
            // the request, so user is never null past this block.
            if (user == null || user.Password != Maticsoft.Web.password.PassWord.MD5(password))
            {
                SetError("用户名或密码错误！");
                Response.Redirect("login.aspx");
            }
            // Only the exact value "N" blocks login.
            if (user.Enable == "N")
            {
                SetError("您的账户尚未激活，请到邮箱激活");
                Response.Redirect("login.aspx");
            }
            // false makes the auth cookie last only for the browser session.
            FormsAuthentication.SetAuthCookie(user.Username, false);
            // Manager is compared case-insensitively, and user 1 gets the admin value whatever its
            // flag.
            if (user.Manager.ToUpper() == "Y" || user.Id == 1)
            {
                SetCookie(admin, user.Id.ToString());
            }
            else if (GetCookie(admin) != String.Empty)
            {
                ClearCookie();
            }
            // A pending cart return under "s" wins over the refer page and is removed once used.
            if (Session["s"] != null)
            {
                Session.Remove("s");
                Response.Redirect("/shopcart/show.aspx?s=s");
            }
            Response.Redirect(GetRefer());
        }
    }
}
