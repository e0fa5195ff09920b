using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using tuanWeb;

namespace Maticsoft.Web.UserControls
{
    public partial class blockbusiness : tuanWeb.BaseUserControl
    {
        protected string sitename = string.Empty;
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // When ASSystem is null, sitename stays empty, so the control renders a blank site
            // name.
            if (ASSystem != null)
            {
                sitename = ASSystem.sitename;
            }
            
        }
    }
}
