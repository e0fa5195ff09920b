using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.WebPage.UserControls
{
    public partial class ShangHu : System.Web.UI.UserControl
    {
        /// <summary>
        /// Only calls the base; this control adds no load behaviour.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
