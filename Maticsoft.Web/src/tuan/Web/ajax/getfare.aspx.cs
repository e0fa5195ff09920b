using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.Web;

namespace tuan.Web.ajax
{
    public partial class getfare : tuanWeb.FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Every input is read from the request without a range check and passed as is to
            // System_GetFare.
            int productid = Utils.Helper.GetInt(Request["id"],0);
            string city = Utils.Helper.GetString(Request["city"],string.Empty);
            int expressid = Utils.Helper.GetInt(Request["expressid"],0);
            SystemConfig systemconfig = new SystemConfig();
            decimal fare = Utils.ActionHelper.System_GetFare(productid, systemconfig.GetSystem(), city, expressid);

            // The reply body is only the fare as text. Response.End stops the page from rendering
            // anything after it.
            Response.Write(fare );
            Response.End();  //结束输入内容
        }
    }
}
