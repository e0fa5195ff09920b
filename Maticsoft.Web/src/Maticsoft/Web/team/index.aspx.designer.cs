using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using Maticsoft.DBUtility;
using System.Data.SqlClient;
namespace Maticsoft.Web.team
{
    public partial class index : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected Literal ltTeam;
        protected Wuqi.Webdiyer.AspNetPager pager;
        public bool result = false;
        protected string state = "";
        public string strNav = "";
        public string strTitle = "";
        protected Maticsoft.BLL.System systembll = new Maticsoft.BLL.System();
        protected Maticsoft.Model.System systemModel = new Maticsoft.Model.System();
        protected DateTime time = DateTime.Now;
    }
}
