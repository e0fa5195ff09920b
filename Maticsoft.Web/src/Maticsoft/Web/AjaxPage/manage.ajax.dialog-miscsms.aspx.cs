using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.Model;
using tuanWeb;

namespace Maticsoft.Web.AjaxPage
{
    public class manage_ajax_dialog_miscsms : SystemBBasePage
    {
        /// <summary>
        /// Stays empty unless the request carries a "v" value, which is copied as given.
        /// </summary>
        public string mobile = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request["v"]!=null)
            {
                mobile= Request["v"].ToString();
            }
        }
    }
}
