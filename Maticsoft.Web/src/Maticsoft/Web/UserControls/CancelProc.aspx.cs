using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public partial class blockaboutorder : tuanWeb.BaseUserControl
    {
        protected string couponname = string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // When ASSystem is null, couponname stays an empty string.
            if (ASSystem != null)
            {
                this.couponname = ASSystem.Couponname;
             }
        }
    }
}
