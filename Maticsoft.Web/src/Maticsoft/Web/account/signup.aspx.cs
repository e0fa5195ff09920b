using System;
using System.Collections.Generic;
using System.Text;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using System.Web.Security;
using System.Data;
using System.Collections.Specialized;
namespace Maticsoft.Web.account
{
    /// <summary>
    /// Registration validates the posted form and creates the user. It can then subscribe the email
    /// and record an inviter. Finally it either signs the user in or sends the verification mail.
    /// </summary>
    public class signup : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlSelect city;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit loginsubmit;

        protected void btnRist_Click(object sender, EventArgs e)
        {
            string Email = Utils.Helper.GetString(Request.Form["email"], String.Empty);
            string Username = Utils.Helper.GetString(Request.Form["username"], String.Empty).Trim();
            // These three fields are read without a fallback, so a post missing any of them throws
            // before validation.
            string Password = Request.Form["password"].ToString().Trim();
            string New_password = Request.Form["passwordconfirm"].ToString().Trim();
            string Mobile = Request.Form["mobile"].ToString().Trim();
            int city_id = Utils.Helper.GetInt(Request.Form["city"], 0);
            // The fallback "login" is treated like a typed "login": both send the user back to the
            // form. Redirect ends the request, so no further checks run.
            if (Utils.Helper.GetString(Request.Form["username"], "login") == "login")
            {
                SetError("您输入的用户名不符合规范！");
                Response.Redirect("signup.aspx");
            }

            if (!Password.Equals(New_password))
            {
                this.SetError("密码不一致！");
                Response.Redirect("signup.aspx");
                Response.End();
            }
            else if (Username == "")
            {
                this.SetError("用户名不能为空！");
                Response.Redirect("signup.aspx");
                Response.End();
            }
            else
            {
                // Length is counted in bytes of the server's default code page, so the 4-16 limit
                // depends on the server. Under a double-byte code page each Chinese character
                // counts 2, e.g. two Chinese characters make 4 and pass.
                int UserNameCoding = Encoding.Default.GetByteCount(Username);
                if (UserNameCoding > 16 || UserNameCoding < 4)
                {
                    this.SetError("用户名长度为4-16个字符，一个汉字为两个字符！");
                    Response.Redirect("signup.aspx");
                    Response.End();
                }

                else if (Password == "")
                {
                    SetError("密码不能为空！");
                    Response.Redirect("signup.aspx");
                    Response.End();
                }
                else
                {
                    Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
                    Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
                    usermodel.Username = Server.HtmlEncode(Username);
                    usermodel.Password = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Password + PassWordKey, "md5");
                    usermodel.Mobile = Server.HtmlEncode(Mobile);
                    usermodel.Email = Server.HtmlEncode(Email);
                    usermodel.City_id = city_id;
                    usermodel.Gender = "M";
                    usermodel.Create_time = DateTime.Now;
                    usermodel.IP = this.Page.Request.UserHostAddress;
                    usermodel.Newbie = "N";
                    usermodel.Avatar = "/upfile/img/user-no-avatar.gif";

                    //查询数据库是否有该用户的email和用户名
                    string strWhere = "";
                    // Either a matching email or a matching username counts as an existing
                    // account. Quotes are doubled because both values go into the SQL filter.
                    strWhere = string.Format(" email='{0}' or username='{1}'", Email.Replace("'", "''"), Username.Replace("'", "''"));
                    DataSet ds = userbll.GetList(strWhere);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        SetError("已有该账户");
                        Response.Redirect("signup.aspx");
                        Response.End();
                    }
                    else
                    {
                        //第一位注册用户为管理员用户
                        DataSet userDs = userbll.GetList("");
                        if (int.Parse(userbll.GetCount("count(*)", "")) == 0)
                        {
                            usermodel.Manager = "Y";
                        }

                        bool success = true;
                        string recode = "";
                        usermodel.IP_Address = Utils.CookieHelper.GetCookieValue("gourl");
                        usermodel.Fromdomain = Utils.CookieHelper.GetCookieValue("fromdomain");
                        // With ASSystem null neither branch runs: Enable is not set, success stays
                        // true and the user is signed in straight away.
                        if (ASSystem != null)
                        {
                            //验证的情况下,邮箱验证或者手机验证
                            if (ASSystem.Emailverify == 1)
                            {
                                // This is the code that login's Activate compares against Recode
                                // to enable the account.
                                recode = Helper.GetRandomString(32);
                                usermodel.Enable = "N";
                                usermodel.Recode = recode;
                                success = false;

                                SetSuccess("注册成功,请到邮箱激活");
                            }
                            else
                            {
                                //如果邮箱不用验证 直接启用用户
                                usermodel.Enable = "Y";
                                success = true;
                                SetSuccess("注册成功");
                            }
                        }
                        int resultCode = 0;
                        // Add's result only gates the steps after the subscription block. The
                        // newsletter subscription runs even when the result is not positive.
                        resultCode = userbll.Add(usermodel);

                        if (Utils.Helper.GetInt(Request["subscribe"], 0) == 1)
                        {
                            Maticsoft.BLL.Mailer mailBll = new Maticsoft.BLL.Mailer();
                            // One subscription per email and city; an existing pair is not added
                            // again.
                            if (mailBll.GetModelList("email='" + Email.Replace("'", "''") + "' and city_id=" + city_id).Count == 0)
                            {
                                Model.Mailer mail = new Maticsoft.Model.Mailer();
                                mail.City_id = city_id;
                                mail.Email = Server.HtmlEncode(Email);
                                mail.Secret = Utils.Helper.GetRandomString(32);
                                mailBll.Add(mail);
                            }
                        }

                        if (resultCode > 0)
                        {
                            // The new user's id is taken as the highest id, so this relies on Add
                            // having just inserted the latest row.
                            int id = userbll.GetMaxId();

                            if (Session["invitor"] != null && Session["invitor"].ToString() != "")
                            {
                                Maticsoft.BLL.Invite inviteBll = new Maticsoft.BLL.Invite();
                                Maticsoft.Model.Invite invite = new Maticsoft.Model.Invite();
                                invite.Create_time = System.DateTime.Now;
                                // The session value must be an integer user id, or int.Parse
                                // throws after the user was already added.
                                invite.User_id = int.Parse(Session["invitor"].ToString());
                                invite.Other_user_id = id;
                                invite.Other_user_ip = Request.UserHostAddress;
                                invite.Pay = "N";
                                inviteBll.Add(invite);
                                // Cleared so the same inviter is not recorded twice in this
                                // session.
                                Session["invitor"] = null;
                            }

                            if (success)
                            {
                                FormsAuthentication.SetAuthCookie(Username, false);

                                // Session markers "c" and "s" send the user to checkout or cart,
                                // with "c" checked first. Each marker is removed when used.
                                if (Session["c"] != null)
                                {
                                    Session.Remove("c");
                                    Response.Redirect("/order/check.aspx");
                                }
                                else if (Session["s"] != null)
                                {
                                    Session.Remove("s");
                                    Response.Redirect("/shopcart/show.aspx?s=s");
                                }
                                else
                                {
                                    Response.Redirect("~/index.aspx");
                                }
                            }
                            else
                            {
                                Session["useremail"] = Email;
                                // sentEmail always redirects, which ends the request, so the
                                // redirect on the next line is not reached.
                                sentEmail(Email, Username, recode);
                                Response.Redirect("signuped.aspx");
                            }

                        }
                    }
                }
            }

        }



        private void initPage()
        {
            // The "0" entry comes first, so leaving it selected posts city 0, the same value
            // GetInt falls back to.
            this.city.Items.Add(new System.Web.UI.WebControls.ListItem("全部城市", "0"));
            DataTable aa = CityList;
            if (aa != null && aa.Rows.Count > 0)
            {
                for (int i = 0; i < aa.Rows.Count; i++)
                {
                    this.city.Items.Add(new System.Web.UI.WebControls.ListItem(aa.Rows[i]["Name"].ToString(), aa.Rows[i]["id"].ToString()));
                }
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initPage();
                SetTitle("注册");
            }
        }

        private void sentEmail(string strEmail, string strUserName, string Recode)
        {
            string slogan = "";
            string wwwPrefix = "";

            wwwPrefix = Request.Url.AbsoluteUri.Substring(Request.Url.Scheme.Length + 3);

            wwwPrefix = Request.Url.Scheme + "://" + wwwPrefix.Substring(0, wwwPrefix.IndexOf('/'));

            NameValueCollection nvc = new NameValueCollection();

            nvc.Add("username", strUserName);
            nvc.Add("sitename", slogan);
            nvc.Add("wwwprefix", wwwPrefix);
            nvc.Add("recode", Recode);

            string htmlStr = WebSiteHelper.LoadTemplate("~/template/mail_verify.html", nvc);

            // Only reached when ASSystem.Emailverify is 1, so ASSystem is not null here.
            string emailSubject = "感谢注册" + ASSystem.sitename + "，请验证Email以获取更多服务";

            string emailBody = htmlStr;

            List<string> emailsList = new List<string>();
            emailsList.Add(strEmail);
            string errorString = string.Empty;
            // Either result redirects to signuped.aspx; only the message differs.
            if (SendMail(emailsList, emailSubject, emailBody, out errorString))
            {
                SetSuccess("邮件发送成功！");
                Response.Redirect("signuped.aspx");
            }
            else
            {
                SetError("邮件发送失败！");
                Response.Redirect("signuped.aspx");
            }
        }
    }
}
