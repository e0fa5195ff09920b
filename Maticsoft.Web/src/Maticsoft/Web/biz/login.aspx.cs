using System;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using tuanWeb;

namespace Maticsoft.Web.biz
{
    public class login : FBasePage
    {
        protected Maticsoft.Web.UserControls.bizhead bizhead1;
        protected UserControls_CFooterControl CFooterControl1;
        protected HtmlForm form1;
        protected HtmlInputSubmit loginsubmit;

        protected void submit_ServerClick(object sender, EventArgs e)
        {
            String username = Request.Form["username"].ToString().Trim();
            String password = Request.Form["password"].ToString().Trim();
            String strWhere = "";
            // Each Redirect ends the request, so an empty username never reaches the password
            // check.
            if (username == "")
            {
                SetError("请输入用户名！");
                Response.Redirect("login.aspx");
            }
            if (password == "")
            {
                SetError("请输入用户密码！");
                Response.Redirect("login.aspx");
            }
            // Single quotes are doubled so the name stays inside the SQL string literal.
            strWhere = string.Format(" Username='{0}'", username.Replace("'", "''"));

            DataSet userlist = new Maticsoft.BLL.Partner().GetList(strWhere);
            // A null result or one with no tables leaves the handler without a redirect, and the
            // page renders again.
            if (userlist != null)
            {
                if (userlist.Tables.Count > 0)
                {
                    if (userlist.Tables[0].Rows.Count > 0)
                    {
                        // The stored value must equal the MD5 of the typed password with
                        // PassWordKey appended, as the uppercase hex that
                        // HashPasswordForStoringInConfigFile returns. Only the first matching row
                        // is checked.
                        if (userlist.Tables[0].Rows[0]["Password"].ToString() == FormsAuthentication.HashPasswordForStoringInConfigFile(password + PassWordKey, "md5"))
                        {
                            String id = userlist.Tables[0].Rows[0]["ID"].ToString();
                            // The partner id cookie is what marks the partner as logged in.
                            SetCookie("partnerid", id);
                            Response.Redirect("index.aspx");

                        }
                        else
                        {
                            SetError("你输入的密码错误！");
                            Response.Redirect("login.aspx");
                        }
                    }

                    else
                    {
                        SetError("该用户不存在！");
                        Response.Redirect("login.aspx");
                    }
                }
            }

        }




        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
