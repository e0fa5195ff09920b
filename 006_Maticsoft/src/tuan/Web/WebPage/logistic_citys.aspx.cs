using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using tuanWeb;
using Utils;

namespace tuan.Web.WebPage
{
    public partial class logistic_citys :SystemBBasePage
    {
        protected string html = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
           HeaderControl1.Select = "fuwu";
           logistics1.SetType(2);
           html = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/logistic_citys.aspx?pid=0");
        }
    }
}
