using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.UserControls
{
    public class blockaboutcoupon : tuanWeb.BaseUserControl
    {
        protected string couponname = string.Empty;
        /// <summary>
        /// couponname stays empty when ASSystem is null.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ASSystem != null)
            {
                couponname = ASSystem.Couponname;
            }
        }
    }
}
