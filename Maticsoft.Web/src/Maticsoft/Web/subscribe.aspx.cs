using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Maticsoft.DBUtility;
using Utils;

namespace Maticsoft.Web
{
    /// <summary>
    /// 邮件订阅：首页无团购时显示；订阅当前城市的每日团购信息
    /// </summary>
    public class subscribe : tuanWeb.FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only a POST subscribes; any other request just renders the page.
            if (Request.HttpMethod != "POST")
            {
                return;
            }
            string email = Helper.GetString(Request.Form["email"], string.Empty).Trim();
            if (!Regex.IsMatch(email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$"))
            {
                SetError("请输入正确的Email地址");
            }
            else
            {
                int city_id = CurrentCity == null ? 0 : CurrentCity.Id;
                // One row per email and city. A repeat subscription adds nothing but still reports
                // success.
                if (!DbHelperSQL.Exists("select count(1) from Mailer where Email=@Email and City_id=@City_id",
                    new SqlParameter("@Email", email), new SqlParameter("@City_id", city_id)))
                {
                    Maticsoft.Model.Mailer mail = new Maticsoft.Model.Mailer();
                    mail.City_id = city_id;
                    mail.Email = Server.HtmlEncode(email);
                    mail.Secret = Helper.GetRandomString(32);
                    new Maticsoft.BLL.Mailer().Add(mail);
                }
                SetSuccess("订阅成功，您将每天收到最新的团购信息");
            }
            // Both the error and the success path end on the home page.
            Response.Redirect("~/index.aspx");
            Response.End();
        }
    }
}
