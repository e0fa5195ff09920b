namespace Maticsoft.Web.WebPage.UserControls 
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    public partial class Type1 : System.Web.UI.UserControl
    {
        #region ReloadPage事件
        protected override void OnLoad(EventArgs e)
        {
            // The base call raises the Load event; without it, Load handlers never run.
            base.OnLoad(e);
        }
        #endregion
    }
}
