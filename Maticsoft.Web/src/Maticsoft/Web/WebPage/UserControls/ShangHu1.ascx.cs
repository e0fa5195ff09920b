using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.WebPage.UserControls
{
    public class ShangHu1 : System.Web.UI.UserControl
    {
        /// <summary>
        /// The control adds no load logic of its own.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
    }
}
