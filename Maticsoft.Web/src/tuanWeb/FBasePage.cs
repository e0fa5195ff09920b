using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace tuanWeb
{
    public class FBasePage : BasePage
    {
        void getFromdomain(string str)
        {
            string str1 = "";
            if (str != null)
            {
                string[] strurl = str.Split(new char[] { '/' });
                str1 = strurl[2];
            }
            Utils.CookieHelper.SetCookie("fromdomain", Utils.Helper.GetString(str1,"直接输入网址"));
        }

        /// <summary>
        /// Returns true only when ename names an existing city category. The chosen city is kept in
        /// a cookie for one year.
        /// </summary>
        protected bool isselectcity()
        {
            string ename = Utils.Helper.GetString(Request["ename"], string.Empty);

            if (ename != string.Empty)
            {
                Maticsoft.BLL.Category b_category = new Maticsoft.BLL.Category();
                // Single quotes are doubled because ename is concatenated into the filter text.
                List<Maticsoft.Model.Category> list_category = b_category.GetModelList("Zone='city' and ename='" + ename.Replace("'", "''") + "'");
                if (list_category.Count > 0)
                {
                    Utils.CookieHelper.SetCookie("cityid", list_category[0].Id.ToString(), DateTime.Now.AddYears(1));
                    return true;
                }
            }
            return false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The inviter is recorded once per session, and only for an existing user id.
            if (Request["r"] != null && Session["invitor"] == null)
            {
                int invitor = Utils.Helper.GetInt(Request["r"], 0);
                if (invitor > 0)
                {
                    Maticsoft.BLL.UserInfo b_user = new Maticsoft.BLL.UserInfo();
                    Maticsoft.Model.UserInfo m_user = null;
                    m_user = b_user.GetModel(invitor);
                    if (m_user != null)
                        Session["invitor"] = m_user.Id;
                }
            }

            // The referrer and its domain are stored only while the gourl cookie is empty, so the
            // first referrer is kept.
            if (Utils.CookieHelper.GetCookieValue("gourl").Length == 0)
            {
                string gourl = Request.Url.AbsoluteUri;

                Utils.CookieHelper.SetCookie("gourl", Utils.Helper.GetString(Request.ServerVariables["HTTP_REFERER"], "直接输入网址"));

                getFromdomain(Request.ServerVariables["HTTP_REFERER"]);
            }

            bool b = false;

            string ret = string.Empty;

            if (isselectcity())
            {
                // Renaming ename= to n= keeps the redirected URL from selecting the city again. A
                // request from city.aspx goes to the home page instead.
                ret = Request.Url.AbsoluteUri.Replace("ename=", "n=");
                if (ret.IndexOf("city.aspx") >= 0)
                    ret = "~/index.aspx";
            }

            // IsUse runs on every load, but the city redirect takes precedence over its result.
            b = IsUse();

            if (ret.Length > 0)
            {
                Response.Redirect(ret);
                Response.End();
            }
            else
                if (b)
                {
                    Response.Redirect(Request.Url.AbsoluteUri);
                    Response.End();
                }
        }
    }
}
