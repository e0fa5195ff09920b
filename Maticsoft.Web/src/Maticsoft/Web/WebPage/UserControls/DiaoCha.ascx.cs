using System;
using System.Web;
using System.Web.UI;

namespace Maticsoft.Web.WebPage.UserControls
{
    public class DiaoCha : System.Web.UI.UserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            // Skipping the base call would stop Load event handlers from running.
            base.OnLoad(e);
        }
    }
}
