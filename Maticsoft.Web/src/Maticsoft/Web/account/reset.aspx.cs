using System;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;


namespace Maticsoft.Web.account
{
    public class reset : tuanWeb.FBasePage
    {
        protected HtmlForm form1;

        /// <summary>
        /// Looks up the user whose Secret equals the code. Doubling single quotes keeps the value
        /// inside the SQL literal.
        /// </summary>
        private void initPage()
        {
            if (Request["code"] != null && Request["code"].ToString() != "")
            {
                string secret = Request["code"].ToString();
                string pwd = "";
                UserInfo bll = new UserInfo();
                DataSet ds = bll.GetList("Secret='" + secret.Replace("'", "''") + "'");
                // If no user matches, nothing is changed and the page renders normally.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    string UserId = dr["id"].ToString();
                    //生成八位随机密码
                    System.Security.Cryptography.RNGCryptoServiceProvider rand = new System.Security.Cryptography.RNGCryptoServiceProvider();
                    byte[] buffer = new byte[1];
                    string str = "";
                    // Builds eight digits, each buffer[0] % 9, so every digit is 0–8. For example,
                    // byte 200 gives 2.
                    for (int i = 0; i < 8; i++)
                    {
                        rand.GetBytes(buffer);
                        str += (buffer[0] % 9).ToString();
                    }
                    pwd = str;
                    // The stored value is the MD5 of the password plus PassWordKey, so login must
                    // hash the same way.
                    str = FormsAuthentication.HashPasswordForStoringInConfigFile((str + PassWordKey), "md5");
                    bll.UpdatePwd(int.Parse(UserId), str);
                    SetSuccess("您的密码已重置！新密码为" + pwd);
                    Response.Redirect("/index.aspx");
                }
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }
    }
}
