using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.BLL;

namespace Maticsoft.Web.WebPage
{
    public partial class Dingdan : System.Web.UI.UserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            // Without the base call, handlers attached to the Load event would never fire.
            base.OnLoad(e);
        }
    }
}
