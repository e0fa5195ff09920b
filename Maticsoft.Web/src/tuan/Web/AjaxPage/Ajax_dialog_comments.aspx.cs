using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web;

namespace tuan.Web.AjaxPage
{
    public partial class ajax_dialog_comments : tuanWeb.FBasePage
    {
        public string Id = "";
        public string uid = "";
        public string content = "";
        public SystemConfig sysmodel = new SystemConfig();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both Id and uid must be present in the query string; they are kept as raw strings
            // for the page markup.
            this.Id = Request.QueryString["Id"].ToString();
            this.uid = Request.QueryString["uid"].ToString();
        }

        private NameValueCollection _system = null;
    }
}
