using System;
using Utils;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    /// <summary>
    /// 管理员权限对话框：/ajax/manage.aspx?action=authorization&amp;id= 执行本页；
    /// 勾选的权限以 {权限} 的形式存入用户的 Auth
    /// </summary>
    public class Ajax_Manager_Type : tuanWeb.SystemBBasePage
    {
        /// <summary>
        /// 可授予的权限及名称
        /// </summary>
        protected string[,] auths = { { admin, "系统管理" }, { team, "项目管理" }, { order, "订单管理" }, { help, "客服管理" }, { market, "营销管理" } };

        /// <summary>
        /// 被授权的用户
        /// </summary>
        protected Maticsoft.Model.UserInfo user;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
            // Request covers both the query string and the form. A missing or non-numeric id
            // becomes 0.
            user = userbll.GetModel(Helper.GetInt(Request["id"], 0));
            if (user != null && Request.Form["buttontype"] == "确定")
            {
                string auth = string.Empty;
                // Auth is rebuilt from scratch, so unchecked boxes remove rights. Checking team
                // and order gives "{team}{order}".
                for (int i = 0; i < auths.GetLength(0); i++)
                {
                    if (Request.Form["auth_" + auths[i, 0]] != null)
                    {
                        auth += "{" + auths[i, 0] + "}";
                    }
                }
                user.Auth = auth;
                userbll.Update(user);
                SetSuccess("设置" + user.Username + "的权限成功");
                Response.Redirect(Request.UrlReferrer.AbsoluteUri);
                Response.End();
            }
        }

        /// <summary>
        /// 用户是否已有该权限
        /// </summary>
        protected bool HasAuth(string auth)
        {
            // Matching the braced token keeps a key from matching inside a longer key.
            return user != null && user.Auth != null && user.Auth.IndexOf("{" + auth + "}") >= 0;
        }
    }
}
