using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.WebPage.UserControls
{
    public partial class Project : System.Web.UI.UserControl
    {
        /// <summary>
        /// Only forwards to the base OnLoad, so the control adds no load-time behaviour.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); 
        }
    }
}
