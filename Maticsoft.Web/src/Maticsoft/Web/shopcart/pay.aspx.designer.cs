namespace Maticsoft.Web.shopcart
{
    public partial class pay
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected global::UserControls_CFooterControl CFooterControl1;
    }
}
