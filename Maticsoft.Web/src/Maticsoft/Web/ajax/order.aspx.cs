using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Wuqi.Webdiyer;
using Maticsoft.Web;
using Utils;

namespace Maticsoft.Web.ajax
{
    /// <summary>
    /// Adds no behaviour of its own; loading is left entirely to tuanWeb.BasePage.
    /// </summary>
    public class order : tuanWeb.BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
