namespace Maticsoft.Web.UserControls
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Maticsoft.BLL;
    using Maticsoft.Model;
    using tuanWeb;

    /// <summary>
    ///		giftcard 的摘要说明。
    /// </summary>
    public partial class blockgiftcard : tuanWeb.BaseUserControl
    {
        /// <summary>
        /// Only forwards to the base control's load; this control adds no load behaviour of its
        /// own.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
