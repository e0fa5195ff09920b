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
    public class system : tuanWeb.FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            string action = Request["action"];
            if ("locale" == action)
            {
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
                if (Request.UrlReferrer != null)
                {
                    urlstr = Request.UrlReferrer.AbsoluteUri;
                }
                Response.Redirect(urlstr);
                Response.End();
                return;
            }
        }
    }
}
