using System;
using System.Collections.Generic;
using System.Text;
using tuanWeb;
using Utils;
using System.Data;

namespace Maticsoft.Web.ajax
{
    public class misc : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad runs before the login check here.
            base.OnLoad(e);

            string action = Helper.GetString(Request["action"], string.Empty);
            int id = Helper.GetInt(Request["id"], 0);
            string v = Helper.GetString(Request["v"], string.Empty);

            // Without the admin cookie, only the login alert is written.
            if (GetCookie(admin) == string.Empty)
            {
                Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
            }
            else
            {

                if ("sms" == action)
                {
                    string pathurl = "~/ajaxpage/manage_ajax_dialog_miscsms.aspx?v=" + v;
                    string html_code = WebSiteHelper.LoadPageString(pathurl);

                    Response.Write(WebSiteHelper.GetJson(html_code, "dialog"));
                }
                else if ("smssend" == action)
                {
                    // v is the single recipient's mobile number, and "content" is the message
                    // text.
                    string v1 = v;
                    string v2 = Request["content"];

                    System.Collections.Generic.List<string> list1 = new System.Collections.Generic.List<string>();
                    list1.Add(v1);
                    // The reply calls call_succ or call_fail on the client, depending on what
                    // SendSMS returns.
                    if (SendSMS(list1, v2))
                    {
                        Response.Write(WebSiteHelper.GetJson("call_succ()", "eval"));
                    }
                    else
                    {
                        Response.Write(WebSiteHelper.GetJson("call_fail('短信发送失败')", "eval"));
                    }
                }
                else if ("link" == action)
                {
                    if (!CheckUserAuth(BasePage.help))
                    {
                        Response.Write(WebSiteHelper.GetJson("您不具备客服管理员权限", "alert"));
                        return;
                    }

                    // A positive id loads that link into the dialog. Otherwise the dialog loads
                    // without an id.
                    if (id > 0)
                    {
                        string pathurl = "~/webpage/ajaxPage/YouqingLianjie.aspx?id=" + id;
                        string html_code = WebSiteHelper.LoadPageString(pathurl);

                        Response.Write(WebSiteHelper.GetJson(html_code, "dialog"));
                    }
                    else
                    {
                        string pathurl = "~/webpage/ajaxPage/YouqingLianjie.aspx"; ;
                        string html_code = WebSiteHelper.LoadPageString(pathurl);

                        Response.Write(WebSiteHelper.GetJson(html_code, "dialog"));
                    }
                }
            }
        }
    }
}
