using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;

namespace Maticsoft.Web.UserControls
{
    public class blockcredit : BaseUserControl
    {
        /// <summary>
        /// Only runs the base load; this control adds no logic of its own.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
    }
}
