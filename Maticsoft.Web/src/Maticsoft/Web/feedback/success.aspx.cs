using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Maticsoft.Web.feedback
{
    /// <summary>
    /// Everything on this page comes from the base page and the declared header and footer
    /// controls.
    /// </summary>
    public class success : tuanWeb.FBasePage 
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
