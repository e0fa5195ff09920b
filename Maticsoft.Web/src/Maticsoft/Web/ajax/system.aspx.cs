using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web;
using Utils;

namespace Maticsoft.Web.ajax
{
    /// <summary>
    /// Ajax endpoint that switches on the "action" request value; a missing or unknown action
    /// writes nothing.
    /// </summary>
    public class system : tuanWeb.FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            string action = Request["action"];
            if ("locale" == action)
            {
                // The "totw" cookie toggles: "zh_tw" becomes "zh_cn", and any other value,
                // including no cookie, becomes "zh_tw".
                string totv = Utils.CookieHelper.GetCookieValue("totw");
                if (totv == "zh_tw")
                {
                    Utils.CookieHelper.SetCookie("totw", "zh_cn");
                }
                else
                {
                    Utils.CookieHelper.SetCookie("totw", "zh_tw");
                }
                string urlstr = "~/index.aspx";
                // Without a referrer the visitor goes back to the home page instead.
                if (Request.UrlReferrer != null)
                {
                    urlstr = Request.UrlReferrer.AbsoluteUri;
                }
                Response.Redirect(urlstr);
                Response.End();
                return;
            }
            if ("smssub" == action)
            {
                Response.Write(WebSiteHelper.GetJson(WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smssub.aspx"), "dialog"));
                return;
            }
            if ("smssubscribe" == action)
            {
                string mobile = Helper.GetString(Request["mobile"], string.Empty).Trim();
                // Accepts exactly 11 digits starting with 1, such as "13800000000". The value is
                // trimmed first, so surrounding spaces still match.
                if (!System.Text.RegularExpressions.Regex.IsMatch(mobile, @"^1\d{10}$"))
                {
                    Response.Write(WebSiteHelper.GetJson("请输入正确的手机号码!", "alert"));
                    return;
                }
                Maticsoft.Model.Smssubscribe model = new Maticsoft.Model.Smssubscribe();
                model.Mobile = mobile;
                // A missing or non-numeric city_id is stored as 0.
                model.City_id = Helper.GetInt(Request["city_id"], 0);
                model.Enable = "Y";
                new Maticsoft.BLL.Smssubscribe().Add(model);
                // The "eval" reply carries script text instead of a plain message.
                Response.Write(WebSiteHelper.GetJson("X.boxClose();alert('短信订阅成功!');", "eval"));
                return;
            }
        }
    }
}
